namespace Core.Utility.Trees
{
    /// <summary>
    /// An item that sits in a tree: its id, the id of its parent, the text shown for it and its depth.
    /// </summary>
    public interface ITreeItem
    {
        object TreeItemId { get; }

        string TreeItemName { get; set; }

        object TreeItemParent { get; }

        int TreeLevel { get; set; }
    }
}
