using UnityEngine;

//just create a custom inspector if needed in a class derived from this.
public class BaseScriptableObject<T> : ScriptableObject where T : ScriptableObject
{

}
