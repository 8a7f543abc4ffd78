// A plain stand-in for the Unity engine: only the members the scripts in src/ call, plus the
// few the host needs. Nothing is drawn; time, input, sound and PlayerPrefs are simulated.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public enum SendMessageOptions { DontRequireReceiver }

public class Object {
	public string name;
}

public class Texture2D : Object {}

public class AudioClip : Object {}

public struct Vector2 {
	public float x, y;
	public Vector2(float x,float y) { this.x=x; this.y=y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x,float y,float z) { this.x=x; this.y=y; this.z=z; }
	public static Vector3 operator *(Vector3 v,float f) { return new Vector3(v.x*f,v.y*f,v.z*f); }
}

public class GameObject : Object {
	public bool active=true;
	public Transform transform;
	public List<Component> componentes=new List<Component>();

	public GameObject(string nombre) {
		name=nombre;
		transform=AddComponent<Transform>();
		motor.objetos.Add(this);
	}

	public bool activeInHierarchy {
		get { return active && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); }
	}

	public T AddComponent<T>() where T : Component, new() {
		T c=new T();
		c.gameObject=this;
		componentes.Add(c);
		return c;
	}

	public T GetComponent<T>() where T : Component {
		return componentes.Find(c => c is T) as T;
	}

	// Calls the method on every script of the object, with the value where it takes one.
	public void SendMessage(string funcion,object valor,SendMessageOptions opciones) {
		foreach (MonoBehaviour m in motor.scripts(this)) motor.llama(m,funcion,valor);
	}
}

public class Component {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public bool active { get { return gameObject.active; } set { gameObject.active=value; } }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
}

public class Transform : Component {
	/// <summary>
	/// Here position is a plain field: moving a parent leaves its children's positions alone,
	/// unlike Unity, where a child's world position follows its parent.
	/// </summary>
	public Vector3 position;
	public Vector3 localScale=new Vector3(1,1,1);
	Transform padre;
	List<Transform> hijos=new List<Transform>();

	public Transform parent {
		get { return padre; }
		// The old parent keeps the child in its list, and a null value throws in this stub, unlike
		// Unity, which moves the child to the root.
		set { padre=value; value.hijos.Add(this); }
	}

	public Transform GetChild(int i) { return hijos[i]; }
}

public class MonoBehaviour : Component {
	public bool iniciado;

	// Runs the routine up to its first yield now; the frames run the rest.
	public void StartCoroutine(IEnumerator rutina) {
		if (rutina.MoveNext()) motor.corrutinas.Add(rutina);
	}

	public static void print(object mensaje) { System.Console.WriteLine(mensaje); }
}

public class AnimationState {
	public float normalizedTime;
	public float speed;
}

// Nothing moves: it keeps each clip's state and notes the clips played by name.
public class Animation : Component {
	Dictionary<string,AnimationState> estados=new Dictionary<string,AnimationState>();
	public List<string> tocadas=new List<string>();

	public AnimationState this[string clip] {
		get {
			// An unknown clip name gets a new state here, unlike Unity, which returns null.
			if (!estados.ContainsKey(clip)) estados[clip]=new AnimationState();
			return estados[clip];
		}
	}

	// The default clip has no name that the scripts or the screen print use.
	public void Play() {}
	public void Play(string clip) { tocadas.Add(clip); }
	public void Stop(string clip) {}
}

public class Material {
	public Texture2D mainTexture;
	public Vector2 mainTextureOffset;
	/// <summary>
	/// This stub ignores every other property name, unlike Unity, which stores the texture under
	/// that name.
	/// </summary>
	public void SetTexture(string propiedad,Texture2D textura) { if (propiedad=="_MainTex") mainTexture=textura; }
}

public class Renderer : Component {
	public Material material=new Material();
}

public class TextMesh : Component {
	public string text;
}

public class ParticleEmitter : Component {
	public bool emit;
}

public class AudioListener {
	public static float volume=1;
}

public class AudioSource : Component {
	public static List<string> tocados=new List<string>();
	/// <summary>
	/// At zero volume the clip is not recorded at all, so screens list no sounds while sound is
	/// off.
	/// </summary>
	public static void PlayClipAtPoint(AudioClip clip,Vector3 posicion) { if (AudioListener.volume>0) tocados.Add(clip.name); }
}

// Kept in the file that abre names, written at each Set.
public static class PlayerPrefs {
	static Dictionary<string,string> valores=new Dictionary<string,string>();
	static string archivo;

	public static void abre(string nombre) {
		archivo=nombre;
		valores.Clear();
		if (File.Exists(nombre)) foreach (string l in File.ReadAllLines(nombre)) {
			string[] p=l.Split('=',2);
			valores[p[0]]=p[1];
		}
	}

	public static string GetString(string clave) { return valores.TryGetValue(clave,out string v) ? v : string.Empty; }
	public static int GetInt(string clave) { int.TryParse(GetString(clave),out int v); return v; }
	public static void SetInt(string clave,int valor) { SetString(clave,string.Empty+valor); }

	public static void SetString(string clave,string valor) {
		valores[clave]=valor;
		File.WriteAllLines(archivo,valores.Select(p => p.Key+"="+p.Value));
	}
}

public static class Random {
	static System.Random azar=new System.Random();
	public static int Range(int min,int max) { return azar.Next(min,max); }
}

public static class Time {
	public static float time;
}

public static class Input {
	public static string tecla;
	public static bool GetKeyDown(string nombre) { return nombre==tecla; }
}

public static class Screen {
	public static int width=1024, height=768;
}

public static class Application {
	public static int targetFrameRate;
	public static bool salir;
	public static List<string> urls=new List<string>();
	public static void OpenURL(string url) { urls.Add(url); }
	public static void Quit() { salir=true; }
	public static void LoadLevel(string nombre) { motor.nivel=nombre; }
}

public class WaitForSeconds {
	public float fin;
	public WaitForSeconds(float segundos) { fin=Time.time+segundos; }
}

}
