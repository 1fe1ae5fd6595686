using UnityEngine;

/// <summary>
/// Just a simple class so that we can use
/// ReadOnly flag for Unity inspector.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{

}
