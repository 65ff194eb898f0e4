// Stand-in for NGUI's UILabel: a MonoBehaviour holding the text it shows.
public class UILabel : UnityEngine.MonoBehaviour
{
    public string text = "";
}
