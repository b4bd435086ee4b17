using UnityEngine;

/// <summary>
/// Marks a serialized field that the normal Inspector should not show.
/// </summary>
public class HideInNormalInspectorAttribute : PropertyAttribute
{
}
