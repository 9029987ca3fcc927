namespace ZendaRa
{
    /// <summary>
    /// A view's name and the Resources path of its prefab, taken from the UI config.
    /// </summary>
    public class UIType
    {
        public string Name { get; private set; }
        public string Path { get; private set; }

        public UIType(string name, string path)
        {
            Name = name;
            Path = path;
        }
    }
}
