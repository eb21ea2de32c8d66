using UnityEngine;
using System.Collections.Generic;
using GameUpdate;
using CSVData;

namespace Gameplay
{
    /// <summary>
    /// Window controller for important messages, paired with ImportantShowBhvr.
    /// </summary>
    public sealed class ImportantShowWindow : BehaviourLocator<ImportantShowWindow, UISystem.ImportantShowBhvr>
    {
		/// <summary>
		/// A queued message with its display timer and formatting parameters.
		/// </summary>
		private sealed class _Item
		{
			public CSVData.MessageInfo mData;
			public float mTimer;
			public object[] param;
		};        
		
		private List<_Item > items = new List<_Item>();
    }
}
