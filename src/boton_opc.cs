using UnityEngine;

[System.Serializable]
public class boton_opc : MonoBehaviour
{
public AudioClip sonido ;
private bool movil ;

public GameObject objeto ;
public string funcion ;
public int parametro ;
private Vector3 escala ;

public virtual void Start ()  {
	movil=false;
	// Rest scale is captured once here so the press enlargement never compounds.
	escala=transform.localScale;
}

public virtual void ejecuta ()  {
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
	AudioSource.PlayClipAtPoint(sonido,transform.position);
	// Grows 5% while held; condicionesup restores the captured scale before sending the command.
	transform.localScale=escala*1.05f;
}

public virtual void  condicionesup ()
{
	transform.localScale=escala;
	ejecuta();
}

public virtual void Main ()  {
}
}
