// Stands in for the Unity player loop: the scene's objects, the coroutines, the frames and the
// clicks. A frame is 1/60 s of simulated time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class motor {
	public static List<GameObject> objetos=new List<GameObject>();
	public static List<IEnumerator> corrutinas=new List<IEnumerator>();
	public static Dictionary<string,System.Action> escenas=new Dictionary<string,System.Action>();
	public static string nivel;

	// Calls a Unity message or a sent method, with the value where it takes one parameter; an
	// IEnumerator result runs as a coroutine.
	public static void llama(MonoBehaviour m,string nombre,object valor) {
		MethodInfo f=m.GetType().GetMethod(nombre,BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
		if (f==null) return;
		object r=f.Invoke(m,f.GetParameters().Length==1 ? new object[]{valor} : null);
		if (r is IEnumerator) m.StartCoroutine((IEnumerator)r);
	}

	public static IEnumerable<MonoBehaviour> scripts(GameObject o) { return o.componentes.OfType<MonoBehaviour>().ToArray(); }

	public static void carga(string nombre) {
		objetos.Clear();
		corrutinas.Clear();
		escenas[nombre]();
	}

	public static void cuadro() {
		foreach (GameObject o in objetos.ToArray()) foreach (MonoBehaviour m in scripts(o)) if (o.activeInHierarchy) {
			if (!m.iniciado) {
				m.iniciado=true;
				llama(m,"Start",null);
			}
			llama(m,"FixedUpdate",null);
			llama(m,"Update",null);
		}
		foreach (IEnumerator e in corrutinas.ToArray()) {
			WaitForSeconds w=e.Current as WaitForSeconds;
			if (w!=null && Time.time<w.fin) continue;
			if (!e.MoveNext()) corrutinas.Remove(e);
		}
		Time.time+=1f/60;
		Input.tecla=null;
		if (nivel!=null) {
			string n=nivel;
			nivel=null;
			carga(n);
		}
	}

	public static void clic(GameObject o) {
		foreach (MonoBehaviour m in scripts(o)) llama(m,"OnMouseDown",null);
		foreach (MonoBehaviour m in scripts(o)) llama(m,"OnMouseUp",null);
	}

	// Runs frames until no coroutine is pending and every active object has started, ten
	// seconds at the most.
	public static void espera() {
		int n=0;
		do cuadro();
		while (n++<600 && !Application.salir && (corrutinas.Count>0 || objetos.Any(o => o.activeInHierarchy && scripts(o).Any(m => !m.iniciado))));
	}
}

}
