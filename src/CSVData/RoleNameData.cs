/*
 * Plain data holder for one role row: an index and three name strings.
 */
using UnityEngine;
namespace CSVData
{
    public class RoleNameData
    {
        public int Index;
        public string Name;
        public string FirstName;
        public string EnglishName;

    }
}
