/*
 * Declares how shared code gets a SQLite connection from an implementation.
 */
using SQLite;

namespace CyleRa.Interface
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
