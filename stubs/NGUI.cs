// Stand-ins for the NGUI widgets: they hold values and draw nothing.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UISprite : MonoBehaviour { public string spriteName; }
public class UISlider : MonoBehaviour { public float value; }
