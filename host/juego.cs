// Does the Unity player's part: makes the scenes splash and vp2 in code, runs the frames, turns
// typed names into clicks and prints the screen.
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class juego {
	/// <summary>
	/// Null while the splash scene runs and set to the vp2 scene's principal once that scene is
	/// built; pantalla prints the cards and view lines only while it is set, and the tests read the
	/// table through it.
	/// </summary>
	public static principal mesa;

	public static void Main(string[] args) {
		// A flag is only read when a value follows it: the bound i+1<args.Length keeps a trailing
		// flag from indexing past the end. int.Parse throws on a value that is not a number.
		for (int i=0;i+1<args.Length;i++) {
			if (args[i]=="-screen-width") Screen.width=int.Parse(args[i+1]);
			if (args[i]=="-screen-height") Screen.height=int.Parse(args[i+1]);
		}
		arranca("playerprefs.txt");
		// Runs frames before the first screen, so the splash scene's scripts have started and its
		// pending coroutines have run, within the loop's ten-second cap.
		motor.espera();
		Console.Write(pantalla());
		// Each input line is trimmed and answered with a new screen. The loop stops at the end of
		// input or once Quit has set salir.
		string linea;
		while (!Application.salir && (linea=Console.ReadLine())!=null) Console.Write(escribe(linea.Trim()));
	}

	/// <summary>
	/// Resets PlayerPrefs, the clock and the quit flag each time, so the tests can relaunch the
	/// host many times in one process. Both scenes are registered before carga, which looks the
	/// scene up by name, clears every object and coroutine, and then builds splash.
	/// </summary>
	public static void arranca(string prefs) {
		PlayerPrefs.abre(prefs);
		Time.time=0;
		Application.salir=false;
		motor.escenas["splash"]=splash;
		motor.escenas["vp2"]=vp2;
		motor.carga("splash");
	}

	public static string escribe(string linea) {
		// The key is seen by GetKeyDown only during the next frame, because cuadro clears
		// Input.tecla at the end of every frame.
		if (linea=="escape") Input.tecla=linea;
		else {
			// Several objects share a name: back exists in the options, rate and store panels.
			// Find takes the first one that is active in the hierarchy, so the result depends on
			// which panel is showing. An unknown name returns at once, without running a frame.
			GameObject o=motor.objetos.Find(x => x.name==linea && x.activeInHierarchy);
			if (o==null) return "nothing to click: "+linea+"\n";
			motor.clic(o);
		}
		motor.espera();
		return pantalla();
	}

	public static string pantalla() {
		StringBuilder s=new StringBuilder("----\n");
		// Texts come in creation order. Objects without a TextMesh give null, which t?.text skips.
		// Tags are stripped and newlines joined, so "<b>Bet:</b>5" prints as "Bet:5".
		foreach (TextMesh t in motor.objetos.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TextMesh>()))
			if (!string.IsNullOrEmpty(t?.text)) s.AppendLine(Regex.Replace(t.text,"<[^>]*>",string.Empty).Trim().Replace("\n"," "));
		if (mesa!=null) {
			s.Append("cards:");
			foreach (GameObject slot in mesa.cartas) if (slot.activeInHierarchy) {
				// vp2 makes the card the first child of each slot, so child 0 is always the card.
				carta c=slot.transform.GetChild(0).GetComponent<carta>();
				s.Append(" ["+cara(c)+(c.hold.activeInHierarchy ? " hold" : string.Empty)+"]");
			}
			// The "0.#" format drops a zero fraction and keeps one digit: 17.0 prints as "17" and
			// 6.27 prints as "6.3".
			s.AppendLine("\nview: x="+mesa.transform.position.x.ToString("0.#")+" y="+mesa.transform.position.y.ToString("0.#"));
		}
		s.AppendLine("sounds: "+string.Join(", ",AudioSource.tocados));
		// Sounds and opened URLs are cleared once printed, so each screen reports only what
		// happened since the previous screen.
		AudioSource.tocados.Clear();
		foreach (string u in Application.urls) s.AppendLine("opened: "+u);
		Application.urls.Clear();
		// GetMethod(string) finds only public methods. A non-public OnMouseDown would still run on
		// a click through motor.llama, but its object would not be listed here.
		s.AppendLine("click: "+string.Join(" ",motor.objetos.Where(o => o.activeInHierarchy && o.componentes.Any(c => c.GetType().GetMethod("OnMouseDown")!=null)).Select(o => o.name)));
		return s.ToString();
	}

	// The rank and suit read back from the sheet and offset that calculacarta chose.
	static string cara(carta c) {
		// FindLast returns null when none of those clips has played, so a card that was never
		// dealt also shows "##".
		if (c.animation.tocadas.FindLast(n => n=="destapa" || n=="tapa" || n=="cae")!="destapa") return "##";
		Material m=c.renderer.material;
		// The x offset is counted in steps of 0.142, and texture text1 starts at rank 1 while the
		// other texture starts at 8. An offset of 0.284 on text1 gives round(2)+1=3, which prints
		// "3"; 0.142 on text2 gives 1+8=9, which prints "9".
		int rango=(int)Math.Round(m.mainTextureOffset.x/0.142f)+(m.mainTexture==c.text1 ? 1 : 8);
		// The suit counts from 1 in steps of 0.1988 after 0.005. A y offset of 0.2038 gives
		// (0.1988)/0.1988=1, which prints "c".
		int palo=(int)Math.Round((m.mainTextureOffset.y-0.005f)/0.1988f);
		return "A 2 3 4 5 6 7 8 9 10 J Q K".Split(' ')[rango-1]+"cdhs"[palo-1];
	}

	/// <summary>
	/// The GameObject constructor adds the object to motor.objetos, so the order of creation here
	/// becomes the order of the screen lines.
	/// </summary>
	static GameObject objeto(string nombre,Transform padre) {
		GameObject o=new GameObject(nombre);
		if (padre!=null) o.transform.parent=padre;
		return o;
	}

	static TextMesh texto(string nombre,Transform padre) { return objeto(nombre,padre).AddComponent<TextMesh>(); }

	static AudioClip clip(string nombre) { return new AudioClip { name=nombre }; }

	/// <summary>
	/// Reads mesa, so vp2 must assign mesa before it builds any button. Each button sends funcion
	/// with parametro to the table's camera object.
	/// </summary>
	static GameObject boton(string nombre,Transform padre,string funcion,int parametro) {
		GameObject o=objeto(nombre,padre);
		boton b=o.AddComponent<boton>();
		b.objeto=mesa.gameObject;
		b.funcion=funcion;
		b.parametro=parametro;
		o.AddComponent<Animation>();
		return o;
	}

	static GameObject opcion(string nombre,Transform padre,GameObject destino,string funcion,int parametro) {
		GameObject o=objeto(nombre,padre);
		boton_opc b=o.AddComponent<boton_opc>();
		b.objeto=destino;
		b.funcion=funcion;
		b.parametro=parametro;
		b.sonido=clip("click");
		return o;
	}

	/// <summary>
	/// Clearing mesa keeps the cards and view lines off the screen while the splash scene shows.
	/// </summary>
	static void splash() {
		mesa=null;
		objeto("splash",null).AddComponent<loadLevel>();
	}

	/// <summary>
	/// The table is built in code instead of a scene file. mesa is assigned first because boton
	/// reads it. valores1 and valores2 differ only in their last entry, 250 and 800.
	/// </summary>
	static void vp2() {
		GameObject camara=objeto("camera",null);
		mesa=camara.AddComponent<principal>();
		mesa.valores1=new int[]{1,2,3,4,6,9,25,50,250};
		mesa.valores2=new int[]{1,2,3,4,6,9,25,50,800};
		mesa.valoresmax=new int[]{5,10,20,50,100};
		mesa.textos=new string[]{"Jacks or Better","Two Pair","Three of a Kind","Straight","Flush","Full House","Four of a Kind","Straight Flush","Royal Flush"};
		mesa.latienda=new string[]{"credits500","credits3000","credits10000","credits500000","credits1000000","credits50000000"};
		mesa.sonidos="jacks twopair three straight flush fullhouse four straightflush royal bet deal bonus click win coins flip".Split(' ').Select(clip).ToArray();
		mesa.mazo=new int[52];
		mesa.mano=new int[5];
		mesa.pinta=new int[5];
		mesa.fx_gana=camara.AddComponent<ParticleEmitter>();

		mesa.top=objeto("top",null).transform;
		mesa.pays=Enumerable.Range(1,5).Select(i => texto("pays"+i,mesa.top)).ToArray();
		mesa.tmaxbet=texto("maxbet",mesa.top);
		mesa.texto=texto("texto",null);
		mesa.textoerror=texto("textoerror",null);

		mesa.botton=objeto("botton",null).transform;
		mesa.tbet=texto("tbet",mesa.botton);
		mesa.tcredits=texto("tcredits",mesa.botton);
		mesa.twin=texto("twin",mesa.botton);
		mesa.tpoints=texto("tpoints",mesa.botton);
		// The bonus button carries its own countdown text and sends collect with -1.
		mesa.ttime=boton("bonus",mesa.botton,"collect",-1).AddComponent<TextMesh>();
		boton("deal",mesa.botton,"deal",0);
		boton("betone",mesa.botton,"betone",0);
		boton("betmax",mesa.botton,"betmax",0);
		boton("buy",mesa.botton,"buy",0);
		boton("options",mesa.botton,"goopciones",0);
		mesa.botdoble=boton("double",null,"doble",0);
		// The double button starts inactive and has no parent, so it stays off the click list
		// until the table activates it.
		mesa.botdoble.active=false;

		mesa.cartas=new GameObject[5];
		for (int i=0;i<5;i++) {
			GameObject slot=objeto("slot"+(i+1),null);
			pos_carta p=slot.AddComponent<pos_carta>();
			p.pos=i;
			p.fx_voltea=slot.AddComponent<ParticleEmitter>();
			GameObject o=objeto("card"+(i+1),slot.transform);
			carta c=o.AddComponent<carta>();
			o.AddComponent<Animation>();
			o.AddComponent<Renderer>();
			c.camara=camara;
			c.sonido=clip("hold");
			c.text1=new Texture2D { name="text1" };
			c.text2=new Texture2D { name="text2" };
			// hold and fx are children of the card, so pantalla can test hold's own active state
			// for the " hold" mark.
			c.hold=objeto("hold",o.transform);
			c.fx=objeto("fx",o.transform);
			mesa.cartas[i]=slot;
		}

		mesa.options=objeto("optionspanel",null);
		GameObject sonido=opcion("sound",mesa.options.transform,camara,"gosonido",0);
		mesa.tsonido=sonido.AddComponent<TextMesh>();
		for (int i=0;i<5;i++) opcion("tier"+(i+1),mesa.options.transform,camara,"smaxbet",i);
		opcion("back",mesa.options.transform,camara,"back",0);

		mesa.rate=objeto("ratepanel",null);
		opcion("ratenow",mesa.rate.transform,camara,"ratenow",0);
		opcion("back",mesa.rate.transform,camara,"back",0);

		mesa.tienda=objeto("storepanel",null);
		cobro tienda=mesa.tienda.AddComponent<cobro>();
		tienda.productos=mesa.latienda;
		tienda.camara=camara;
		// Item i asks the store panel's cobro for product i of latienda, so item2 buys
		// "credits3000".
		for (int i=0;i<6;i++) opcion("item"+(i+1),mesa.tienda.transform,mesa.tienda,"compra",i);
		opcion("back",mesa.tienda.transform,camara,"back",0);
	}
}
