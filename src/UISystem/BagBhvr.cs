/*
 * Holds the bag screen's references. These are six scrolling lists for equipment, pets,
 * components, materials, pieces and images, the equipment-type, piece-type and item-type toggles,
 * guide objects, and a piece item with its object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem
{
    public class BagBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Hide,
            OnClickEquipType,
            OnClickPieceType,
            OnItemTypeBtn,
        }

        public EndlessList EquipEndlessList;

        public EndlessList PetEndlessList;

        public EndlessList ComponentlessList;

        public EndlessList MaterialEndlessList;

        public EndlessList PiecelessList;

        public EndlessList ImageEndlessList;

        /// <summary>
        /// List fields are filled from the inspector the same way arrays are.
        /// </summary>
        public List<UIToggle> EquipTypeToggle;

        public List<UIToggle> PieceTypeToggle;

        public List<UIToggle> ItemTypeCheckbox;

        public GameObject[] GuideObjs;

        public PieceItem pieceItem;
        public GameObject goPieceItem;
    }
}
