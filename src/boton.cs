using UnityEngine;

[System.Serializable]
public class boton : MonoBehaviour
{
private bool movil ;

public GameObject objeto ;
public string funcion ;
public int parametro ;

public virtual void Start ()  {
	movil=false;
}

public virtual void ejecuta ()  {
	// DontRequireReceiver keeps a missing method on objeto from logging an error; objeto itself
	// must still be assigned.
	objeto.SendMessage(funcion,parametro,SendMessageOptions.DontRequireReceiver);
}

// Mouse event functions are only called if the collider is enabled and the mouse event happens within
// the collider.

public virtual void OnMouseUp ()  {
	if (!movil)
		condicionesup();
}

public virtual void OnMouseDown ()  {
	if (!movil)
		condicionesdown();
}

public virtual void  condicionesdown ()
{
	// A parametro of -1 skips the gira90 press animation but still runs the command on release.
	if (parametro!=-1) {
	animation["gira90"].normalizedTime=0;
	animation["gira90"].speed=1;
	animation.Play();
	}
}

public virtual void  condicionesup ()
{
	// Plays gira90 backwards from its end so the button returns from its pressed pose.
	if (parametro!=-1) {
	animation["gira90"].normalizedTime=1;
	animation["gira90"].speed=-1;
	animation.Play();
	}
	// The command is sent only while principal.puedo_darle is true, so presses during a blocked
	// state do nothing.
	if (principal.puedo_darle) ejecuta();
}

public virtual void Main ()  {
}
}
