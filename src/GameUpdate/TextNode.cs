namespace GameUpdate
{
    /// <summary>
    /// A text of the version config, referred to by its id.
    /// </summary>
    public class TextNode
    {
        public int Id;
        public string Desc;
    }
}
