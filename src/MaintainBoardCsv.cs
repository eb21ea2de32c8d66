/// <summary>
/// The maintenance notice board. Only its row type is used so far: a notice's title and content
/// ("{n}" in the content stands for a line break).
/// </summary>
public class MaintainBoardCsv
{
    public class MaintainBoardData
    {
        public string Title;
        public string Content;
    }
}
