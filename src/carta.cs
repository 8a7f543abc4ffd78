/*
 * A card's face is chosen from num. While principal.estado is 0, clicks toggle a hold marker. In
 * state 2 a click reveals the card once and reports its rank to the camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class carta : MonoBehaviour
{
public carta ()  {
	cogido=true;
}

public GameObject camara ;
public  bool cogido ;
public AudioClip sonido ;
public  int num ;
public  int mano ;
public  int pinta ;
public Texture2D text1 ;
public Texture2D text2 ;
public GameObject hold ;
public GameObject fx ;
private Vector3 escala ;

public virtual void Start ()  {
	hold.active=false;
	fx.active=false;
	escala=transform.localScale;
}

public virtual void  calculacarta ()
{
	// num 27 gives mano (26%13)+1=1 and pinta (26/13)%4+1=3; num wraps every 52.
	mano=(num-1)%13+1;
	pinta=((num-1)/13)%4+1;

	int  columna;
	// Ranks 1-7 sit on text1, and ranks 8-13 sit on text2 as columns 1-6.
	if (mano<=7) {
		renderer.material.SetTexture("_MainTex",text1);
		columna=mano;
	} else {
		renderer.material.SetTexture("_MainTex",text2);
		columna=mano-7;
	}
	// Columns are 0.142 wide, so column 1 maps to offset 0; rows step 0.1988 per suit.
	renderer.material.mainTextureOffset=new Vector2(columna*0.142f-0.142f,0.005f+pinta*0.1988f);
}

public virtual void OnMouseUp ()  {
	
}

public virtual void OnMouseDown ()  {
	if (principal.estado==0) {
		AudioSource.PlayClipAtPoint(sonido,transform.position);
		// A second click reverses the flip and hides hold and fx.
		if (!hold.active) {
			animation["gira91"].normalizedTime=0;
			animation["gira91"].speed=1;
			animation.Play("gira91");
			hold.active=true;
			fx.active=true;
		} else {
			StartCoroutine(quitahold());
	}}
	
	if (principal.estado==2 && !cogido) {
		// Setting estado to 3 and cogido to true stops further reveals.
		principal.estado=3;
		animation.Play("destapa");
		StartCoroutine(transform.parent.GetComponent<pos_carta>().fx());
		cogido=true;
		camara.SendMessage("doblefin",mano,SendMessageOptions.DontRequireReceiver);
	}
}

public virtual IEnumerator quitahold ()  {
	animation["gira91"].normalizedTime=1.0f;
	animation["gira91"].speed=-1f;
	animation.Play("gira91");
	hold.active=false;
	fx.active=false;
	// Scale is restored only after the reversed animation has run briefly.
	yield return new WaitForSeconds(0.1f);
	transform.localScale=escala;
}

public virtual void Main ()  {
}
}
