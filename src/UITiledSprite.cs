/*
 * An NGUI sliced sprite whose type property always reports Tiled.
 */
using UnityEngine;

/// <summary>
/// 平铺精灵
/// </summary>
[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite {

    public override Type type {
        get { return Type.Tiled; }
    }
}
