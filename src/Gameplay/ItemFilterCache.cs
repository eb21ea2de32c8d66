/*
 * Defines a sealed ObClassBase subclass with a zeroed timer and an empty ItemSlot list, both set
 * only at construction.
 */
using System.Collections.Generic;
using CSVData;
using UnityEngine;
using Gameplay;
using UISystem;

namespace Gameplay
{
    public sealed class ItemFilterCache : ObClassBase
    {
        public ItemFilterCache()
        {
        }
        float timer = 0f;
        System.Collections.Generic.List<ItemSlot> items = new System.Collections.Generic.List<ItemSlot>();
    }
}
