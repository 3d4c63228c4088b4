using UnityEngine;

/// <summary>
/// What the level editor placed: per level, the name, position and rotation of each object.
/// </summary>
public class ImlLevelEditorData : ScriptableObject
{
    [System.Serializable]
    public class PlacedObject
    {
        public string name;
        public Vector3 position;
        public Vector3 rotation;
    }

    [System.Serializable]
    public class Level
    {
        public PlacedObject[] objects;
    }

    public Level[] levels;

    /// <summary>
    /// Puts the objects of level levelNum, counted from 1, in place.
    /// </summary>
    public void LoadLevel(int levelNum)
    {
        foreach (PlacedObject placed in levels[levelNum - 1].objects)
        {
            Transform t = GameObject.Find(placed.name).transform;
            t.position = placed.position;
            t.rotation = Quaternion.Euler(placed.rotation);
        }
    }
}
