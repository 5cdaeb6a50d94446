namespace MapInstaller
{
    /// <summary>
    /// A map of the server's map list with the changelog that the server holds for it.
    /// </summary>
    public class Map
    {
        public string name;
        public string info;

        public Map(string name, string info)
        {
            this.name = name;
            this.info = info;
        }
    }
}
