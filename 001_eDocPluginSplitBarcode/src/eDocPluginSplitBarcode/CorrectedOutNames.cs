namespace eDocPluginSplitBarcode
{
    /// <summary>
    /// The temp path of a copied file and the path it finally got in the output folder.
    /// </summary>
    public class CorrectedOutNames
    {
        public string OldName { get; set; }
        public string NewName { get; set; }

        public CorrectedOutNames(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }
    }
}
