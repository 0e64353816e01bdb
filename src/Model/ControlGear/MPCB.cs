/*
 * sqlite-net row type keyed by an auto-increment Id. Groups, Protection, Rating, Type and Frames
 * are text, alongside CATNO, description, MRP, features and an IsMRPShown flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.ControlGear
{
public class MPCB
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string Groups { get; set; }


    public string Protection { get; set; }

    public string Rating { get; set; }


    public string Type { get; set; }


    public string Frames { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
