// A plain stand-in for the store's billing service. It has no store behind it, so it answers
// unpaid: the camera is sent mensaje with the reason. Only a test's own call sets pagado; then
// the camera is sent comprado with the item's product id.
using UnityEngine;

public class cobro : MonoBehaviour {
	public string[] productos;
	public GameObject camara;
	public bool pagado;

	public void compra(int cual) {
		if (pagado) camara.SendMessage("comprado",productos[cual],SendMessageOptions.DontRequireReceiver);
		else camara.SendMessage("mensaje","Purchase failed: no store service",SendMessageOptions.DontRequireReceiver);
	}
}
