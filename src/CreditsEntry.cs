using UnityEngine;

/// <summary>
/// Adds up the height of the text's height, plus an optional second label
/// </summary>
class CreditsEntry : MonoBehaviour {

    /// <summary>
    /// How much space between the lines of this entry
    /// </summary>
    public static float InterLine = 10;

    /// <summary>
    /// The height of the text (including the second label, if any)
    /// </summary>
    [HideInInspector]
    public float TextHeight;

    /// <summary>
    /// Only the first two children are read, and each must carry a UILabel. Printed heights are
    /// scaled by each label's local Y scale.
    /// </summary>
    void Awake() {

        // We expect this entry to contain one or two children, each containing a UILabel

        UILabel t1 = transform.GetChild(0).GetComponent<UILabel>();

        // Compute the height of the text
        Vector2 tSize = t1.font.CalculatePrintedSize(t1.text, false, UIFont.SymbolStyle.None) * t1.transform.localScale.y;

        // Count it
        TextHeight = tSize.y;

        // Example: first label 30 high, second 20, InterLine 10. The second label sits at y -40
        // and TextHeight is 60.
        if (transform.GetChildCount() == 2) {

            UILabel  t2 = transform.GetChild(1).GetComponent<UILabel>();

            // Determine the size of the text of the second label
            Vector2 t2Size = t2.font.CalculatePrintedSize(t2.text, false, UIFont.SymbolStyle.None) * t2.transform.localScale.y;

            // Place it right below the first text box
            t2.transform.localPosition = new Vector3(0, -(tSize.y + InterLine),0);

            // Count the second line at the total height
            TextHeight += t2Size.y + InterLine;

        }

    }


}
