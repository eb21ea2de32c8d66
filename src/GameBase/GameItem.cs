/*
 * Plain mutable pair of an item id and its count, with no logic.
 */
namespace GameBase
{
	public class GameItem
	{
		public int Id
		{
			get;
			set;
		}

		public int Count
		{
			get;
			set;
		}
	}
}
