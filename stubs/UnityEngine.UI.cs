// Stand-in for Unity's UI, not Unity itself: a Text only holds its text.
namespace UnityEngine.UI;

public class Text : MonoBehaviour { public string text = ""; }
