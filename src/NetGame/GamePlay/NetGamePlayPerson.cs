using UnityEngine;
using UI;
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
