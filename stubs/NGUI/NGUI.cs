// Stand-in of the NGUI widgets the game uses: plain data, nothing drawn. A click on a disabled
// UIButton does nothing (NGUI turns its collider off); the example that delivers clicks keeps that.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIButtonSound : MonoBehaviour
{
    public float volume = 1;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}
