/*
 * Serializable record of a hero id and an underscore-separated id string, which idLists parses
 * into a new List<int> on every read, so "3_7" gives [3, 7].
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RoleChangeList
{
    public int heroId;
    public string idList;

    public List<int> idLists
    {
        get
        {
            if (idList == null)
            {
                return null;
            }

            string[] _s = idList.Split('_');
            List<int> _ints = new List<int>();

            foreach (var _item in _s)
            {
                // A null idList returns null before this point, but an empty or non-numeric piece
                // makes int.Parse throw a FormatException.
                _ints.Add(int.Parse(_item));
            }

            return _ints;
        }
    }
}
