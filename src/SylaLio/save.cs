/*
 * Stores booleans and boolean arrays in Unity PlayerPrefs as the integers 1 and 0, with each array
 * element under its own key.
 */
using UnityEngine;

namespace SylaLio {
    public static class save {
        public static bool GetBool(string name) {
            // Any positive stored integer reads as true; a missing key yields 0, so false.
            if (PlayerPrefs.GetInt(name) > 0) return true;
            else return false;
        }

        public static void SetBool(string name, bool value) {
            if (value) PlayerPrefs.SetInt(name, 1);
            else PlayerPrefs.SetInt(name, 0);
        }

        public static bool[] GetBoolArray(string name, int arrayLength) {
            bool[] array = new bool[arrayLength];
            for (int i = 0; i < arrayLength; i++) {
                // Keys are the name plus the index, e.g. "lvl" gives "lvl0", "lvl1"; the length
                // isn't saved, so callers must supply it.
                array[i] = GetBool(name + i.ToString());
            }

            return array;
        }

        public static void SetBoolArray(string name, bool[] arrayValue) {
            for (int i = 0; i < arrayValue.Length; i++) {
                SetBool(name + i.ToString(), arrayValue[i]);
            }
        }
    }
}
