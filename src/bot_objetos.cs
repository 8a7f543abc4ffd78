/*
 * Empty MonoBehaviour whose Start, Update and Main are virtual no-ops.
 */
using UnityEngine;

[System.Serializable]
public class bot_objetos : MonoBehaviour
{
public virtual void Start ()  {
}

public virtual void Update ()  {
}

public virtual void Main ()  {
}
}
