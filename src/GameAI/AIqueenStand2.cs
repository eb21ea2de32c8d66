/*
 * The same standing queen, with different child NPC ids for both spawn waves.
 */
namespace GameAI
{
	public class AIqueenStand2 : AIqueenStand
	{
		public AIqueenStand2()
		{
			this.spitCountLow = 19044;
			this.spitCountHigh = 19045;
		}
	}
}
