using System.Collections.Generic;
using System.Linq;

namespace Core.Utility.Trees
{
    /// <summary>
    /// The items GetData gives, laid out as a tree through TreeItemId and TreeItemParent.
    /// </summary>
    public abstract class Tree<T> where T : ITreeItem
    {
        private List<T> data;

        protected abstract List<T> GetData();

        /// <summary>
        /// Every item, read once through GetData.
        /// </summary>
        public List<T> Data => data ?? (data = GetData() ?? new List<T>());

        /// <summary>
        /// The items under parentId in tree order (each item followed by its own children), each with TreeLevel set
        /// to its depth and its TreeItemName led by indent repeated once per level. When includeParent is true the
        /// item parentId itself comes first, at level 0.
        /// </summary>
        public List<T> GetInTreeView(object parentId, bool includeParent, string indent)
        {
            var result = new List<T>();
            var visited = new HashSet<object>();
            var level = 0;
            if (includeParent)
            {
                var parent = Data.FirstOrDefault(item => Equals(item.TreeItemId, parentId));
                if (parent != null)
                {
                    parent.TreeLevel = 0;
                    visited.Add(parent.TreeItemId);
                    result.Add(parent);
                    level = 1;
                }
            }
            AddChildren(parentId, level, indent, result, visited);
            return result;
        }

        private void AddChildren(object parentId, int level, string indent, List<T> result, HashSet<object> visited)
        {
            foreach (var item in Data.Where(item => Equals(item.TreeItemParent, parentId)).ToList())
            {
                // An item met twice (a parent loop in the data) is listed once only.
                if (!visited.Add(item.TreeItemId))
                {
                    continue;
                }
                item.TreeLevel = level;
                if (level > 0 && !string.IsNullOrEmpty(indent))
                {
                    item.TreeItemName = string.Concat(Enumerable.Repeat(indent, level)) + " " + item.TreeItemName;
                }
                result.Add(item);
                AddChildren(item.TreeItemId, level + 1, indent, result, visited);
            }
        }
    }
}
