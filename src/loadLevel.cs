/*
 * Waits half a second after start, then loads the scene named vp2.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loadLevel : MonoBehaviour
{
public virtual IEnumerator Start (){
	yield return new WaitForSeconds(0.5f);
	Application.LoadLevel("vp2");
}

public virtual void Main ()  {
}
}
