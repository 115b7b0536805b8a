// Stand-in for TextMesh Pro: the label and input fields of Map.cs.
namespace TMPro;

public class TextMeshProUGUI { public string text; }

public class TMP_InputField { public string text = ""; }
