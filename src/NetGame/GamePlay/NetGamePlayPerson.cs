/*
 * A game play variant that adds nothing to NetGamePlay and uses its state handling unchanged.
 */
using UnityEngine;
using ShareCode.AC;

namespace NetGame.GamePlay
{
    public class NetGamePlayPerson : NetGamePlay
    {

        public NetGamePlayPerson()
        {

        }
    }
}
