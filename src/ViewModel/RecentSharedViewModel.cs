using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;

namespace CyleRa.ViewModel
{
    public class RecentlySharedModel : ObservableCollection<Cart>
    {
        public RecentlySharedModel(string ProjectName, string SectionName, bool Expanded)
        {
            this.ProjectName = ProjectName;
            this.SectionName = SectionName;
            this.Expanded = Expanded;
        }
        public string ProjectName { get; set; }
        public string SectionName { get; set; }
        public bool Expanded { get; set; }
        public int CategoryItemCount { get; set; }
        public List<Cart> lstCartItems { get; set; } = new List<Cart>();
    }

    public class RecentSharedViewModel
    {
        // Shared cart rows (status true), one group a project and section.
        public ObservableCollection<RecentlySharedModel> FillListData()
        {
            var groups = new ObservableCollection<RecentlySharedModel>();
            foreach (var rows in new CartDB().GetCartlist().Where(c => c.status).GroupBy(c => new { c.ProjectName, c.SectionName }))
            {
                groups.Add(new RecentlySharedModel(rows.Key.ProjectName, rows.Key.SectionName, false) { lstCartItems = rows.ToList() });
            }
            return groups;
        }
    }
}
