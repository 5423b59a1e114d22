// Stand-in for 2D Toolkit (tk2d): the sprite, text mesh and button components the scripts use.
// A sprite's id picks a name from the sprite list that the scene gives it.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSprite : MonoBehaviour
{
    public string[] spriteNames = new string[0];
    public int spriteId { get; set; }

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition { name = spriteNames[spriteId] }; }
    }

    public bool SetSprite(string name)
    {
        int id = Array.IndexOf(spriteNames, name);
        if (id >= 0)
            spriteId = id;
        return id >= 0;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; }
}

public class tk2dButton : MonoBehaviour { }
