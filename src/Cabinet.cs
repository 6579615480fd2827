/*
 * A scene object whose click handler is empty, so clicking it does nothing.
 */
using UnityEngine;

public class Cabinet : GameObjectsBase
{
    public override void OnClick()
    {

    }

}
