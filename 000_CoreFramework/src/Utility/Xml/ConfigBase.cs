namespace Core.Utility.Xml
{
    /// <summary>
    /// A settings class kept as an XML file; GetPath names the file.
    /// </summary>
    public abstract class ConfigBase
    {
        /// <summary>
        /// The file name, relative to the working folder; a derived class may put a folder in front.
        /// </summary>
        public virtual string GetPath()
        {
            return GetType().FullName.Replace('+', '.') + ".xml";
        }
    }
}
