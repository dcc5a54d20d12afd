// Stand-ins for the EasyTouch controls: they hold their targets and read no touch.
using UnityEngine;

public class EasyJoystick : MonoBehaviour { public Transform XAxisTransform, YAxisTransform; }
public class EasyButton : MonoBehaviour { public GameObject receiverGameObject; }
