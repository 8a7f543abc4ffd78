/*
 * Places the slot along x by its pos index and pulses a flip particle effect for half a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class pos_carta : MonoBehaviour
{
public  int pos ;
public ParticleEmitter fx_voltea ;

public virtual void Start ()  {
	Vector3 posicion=transform.position;
	// pos 2 puts x at 6.27.
	posicion.x=pos*3.1333256f;
	transform.position=posicion;
}

public virtual IEnumerator fx ()
{
	yield return new WaitForSeconds(0.5f);
	fx_voltea.emit=true;
	yield return new WaitForSeconds(0.5f);
	fx_voltea.emit=false;
}

public virtual void Main ()  {
}
}
