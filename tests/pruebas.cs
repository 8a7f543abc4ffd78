/*
 * Tests share the static host, engine clock, screen size, key and scene lists, so parallel runs
 * are turned off and each test restores what it changes. relanza rebuilds the scenes but keeps the
 * prefs file, so progress saved before a relaunch can be checked after it. Hands are forced by
 * writing card numbers and calling calculacarta, and ordena is started directly to read the
 * ranking. Screens are read line by line, as the host prints them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

// Each test plays through the host's scenes, from a fresh PlayerPrefs file.
public class pruebas {
	/// <summary>
	/// GetTempFileName creates an empty file, so abre reads no lines and every key starts unset.
	/// </summary>
	string prefs=Path.GetTempFileName();

	public pruebas() { relanza(); }

	void relanza() {
		juego.arranca(prefs);
		motor.espera();
	}

	static principal p { get { return juego.mesa; } }
	static carta[] cartas { get { return p.cartas.Select(o => o.transform.GetChild(0).GetComponent<carta>()).ToArray(); } }

	/// <summary>
	/// Only the screen after the last name is returned; with no names the result is null.
	/// </summary>
	static string clic(params string[] nombres) {
		string s=null;
		foreach (string n in nombres) s=juego.escribe(n);
		return s;
	}

	static string[] lineas(string s) { return s.Split('\n'); }
	/// <summary>
	/// pantalla always prints a click line, and names in it are separated by single spaces.
	/// </summary>
	static bool puede(string s,string nombre) { return lineas(s).First(l => l.StartsWith("click:")).Split(' ').Contains(nombre); }

	// num counts from 1: rank plus 13 for each suit after the first.
	static void mano(params int[] nums) {
		for (int i=0;i<5;i++) {
			// A hand of 23 is rank 10 in the second suit, because 23-13=10.
			cartas[i].num=nums[i];
			cartas[i].calculacarta();
		}
	}

	/// <summary>
	/// Dates the last collection five hours back, more than the four hours the countdown starts
	/// from, then relaunches so the host reads the new date.
	/// </summary>
	void bono_vencido() {
		PlayerPrefs.SetString("tiempo",DateTime.Now.AddHours(-5).ToString(CultureInfo.InvariantCulture));
		relanza();
	}

	[Fact]
	public void splash_carga_vp2_tras_medio_segundo() {
		// No espera here: frames are stepped by hand to catch the scene switch at about half a
		// second of simulated time.
		juego.arranca(prefs);
		while (Time.time<0.45f) motor.cuadro();
		Assert.Null(p);
		while (Time.time<0.6f) motor.cuadro();
		Assert.NotNull(p);
	}

	[Fact]
	public void arranque_con_valores_de_inicio_y_progreso_guardado() {
		string[] s=lineas(juego.pantalla());
		Assert.Contains("Welcome to a Video Poker Challenge",s);
		Assert.Contains("Credits:100",s);
		Assert.Contains("Bet:5",s);
		// The top row is valores1 reversed. The second row is valores2 reversed times the bet of
		// 5: 800*5=4000 and 50*5=250.
		Assert.Contains("250 50 25 9 6 4 3 2 1",s);
		Assert.Contains("4000 250 125 45 30 20 15 10 5",s);
		Assert.Contains("cards: [##] [##] [##] [##] [##]",s);
		Assert.Equal(1,PlayerPrefs.GetInt("sonido"));
		Assert.True((DateTime.Now-DateTime.Parse(PlayerPrefs.GetString("tiempo"))).TotalMinutes<1);

		clic("deal","options","tier3");
		Screen.width=1920;
		Screen.height=1080;
		relanza();
		// Later tests share the static screen size, so the defaults are put back.
		Screen.width=1024;
		Screen.height=768;
		s=lineas(juego.pantalla());
		Assert.Contains("Credits:95",s);
		Assert.Contains("Points:5",s);
		Assert.Contains("Max Bet:20",s);
		Assert.Contains("Bet:20",s);
		Assert.Contains("view: x=0 y=17",s);
		Assert.Equal(0,p.top.position.z,1);
		Assert.Equal(-p.top.position.z,p.botton.position.z);
	}

	[Fact]
	public void apuesta_uno_da_la_vuelta() {
		// The bet starts at 5, so clicks step it 1, 2, 3, 4, 5 and then wrap back to 1.
		foreach (string b in new[]{"Bet:1","Bet:2","Bet:3","Bet:4","Bet:5","Bet:1"}) Assert.Contains(b,lineas(clic("betone")));
	}

	[Fact]
	public void reparte_cobra_la_apuesta_y_destapa() {
		string[] s=lineas(clic("deal"));
		Assert.Contains("Credits:95",s);
		Assert.Contains("Points:5",s);
		Assert.Contains("Tap to Hold",s);
		Assert.DoesNotContain("##",s.First(l => l.StartsWith("cards:")));

		// With 3 credits below the bet of 5, deal does nothing: no credits are taken and the cards
		// stay face down.
		PlayerPrefs.SetInt("credits",3);
		relanza();
		s=lineas(clic("deal"));
		Assert.Contains("Credits:3",s);
		Assert.Contains("cards: [##] [##] [##] [##] [##]",s);
		Assert.DoesNotContain("Tap to Hold",s);

		PlayerPrefs.SetInt("credits",100);
		relanza();
		motor.clic(motor.objetos.Find(o => o.name=="deal"));
		// Frames run only until puedo_darle turns true, and the next deal is checked from that
		// point instead of after espera.
		do motor.cuadro(); while (!principal.puedo_darle);
		s=lineas(clic("deal"));
		Assert.Contains("Credits:95",s);
		Assert.Contains("Tap to Hold",s);
	}

	[Fact]
	public void guarda_y_cambia_las_demas() {
		clic("deal");
		Assert.Contains(" hold]",clic("card1"));
		Assert.DoesNotContain(" hold]",clic("card1"));
		// card1 was toggled twice and is unheld again, so these clicks hold cards 1 and 3.
		clic("card1","card3");
		int[] antes=cartas.Select(c => c.num).ToArray();
		clic("deal");
		// The replacement at position i is mazo[5+i] whether or not earlier positions were held;
		// for example, card 2 takes mazo[6].
		for (int i=0;i<5;i++) Assert.Equal(i==0 || i==2 ? antes[i] : p.mazo[5+i],cartas[i].num);
	}

	[Fact]
	public void apuesta_maxima_reparte() {
		clic("betone");
		string[] s=lineas(clic("betmax"));
		Assert.Contains("Bet:5",s);
		Assert.Contains("Credits:95",s);
		Assert.Contains("Tap to Hold",s);
	}

	int rango(params int[] nums) {
		mano(nums);
		// StartCoroutine runs ordena only as far as its first yield, so ganador must already be
		// set at that point for this read.
		principal.estado=0;
		p.StartCoroutine(p.ordena());
		return p.ganador;
	}

	[Fact]
	public void ordena_clasifica_y_paga_por_la_tabla() {
		clic("deal");
		// ganador is 0 for no win and otherwise counts up the textos table. Here 10,23,2,16,31 is
		// a pair of tens and gives 0; a pair of jacks gives 1; 1,15,29,4,31 is A-2-3-4-5 and gives
		// 4.
		Assert.Equal(0,rango(10,23,2,16,31));
		Assert.Equal(1,rango(11,24,2,16,31));
		Assert.Equal(2,rango(2,15,3,16,31));
		Assert.Equal(3,rango(2,15,28,3,31));
		Assert.Equal(4,rango(1,15,29,4,31));
		Assert.Equal(4,rango(10,24,38,13,14));
		Assert.Equal(5,rango(2,4,6,8,13));
		Assert.Equal(6,rango(2,15,28,3,16));
		Assert.Equal(7,rango(2,15,28,41,3));
		Assert.Equal(8,rango(2,3,4,5,6));
		Assert.Equal(9,rango(1,10,11,12,13));
		motor.espera();

		// Starting from a bet of 5, four clicks give a bet of 4, and a royal pays 4*250=1000. A
		// fifth click makes the bet 5, and the royal then pays 5*800=4000.
		clic("betone","betone","betone","betone");
		rango(1,10,11,12,13);
		motor.espera();
		Assert.Contains("Win:1,000",lineas(juego.pantalla()));
		clic("betone");
		rango(1,10,11,12,13);
		motor.espera();
		Assert.Contains("Win:4,000",lineas(juego.pantalla()));
	}

	// The dealer card shows rank dealer, the first card left face down shows rank pick.
	static string[] dobla(int dealer,int pick) {
		foreach (carta c in cartas) c.mano=dealer;
		// The player picks the first card whose cogido is false; the others show the dealer's
		// rank.
		carta elegida=cartas.First(c => !c.cogido);
		elegida.mano=pick;
		return lineas(clic(elegida.gameObject.name));
	}

	[Fact]
	public void doble_paga_empata_o_pierde() {
		clic("deal");
		mano(11,24,2,16,31);
		string s=clic("card1","card2","card3","card4","card5","deal");
		// A pair of jacks pays back the bet of 5, so credits go from 95 to 100.
		Assert.Contains("Credits:100",lineas(s));
		Assert.True(puede(s,"double"));

		string[] l=lineas(clic("double"));
		Assert.Contains("Pick the high card",l);
		Assert.Contains("Pick the high card",lineas(clic(cartas.First(c => c.cogido).gameObject.name)));

		// An ace (1) ranks above a king (13) here. The win of 5 becomes 10, which takes credits to
		// 105. A tie keeps them, and a loss takes the 10 away, leaving 95.
		l=dobla(13,1);
		Assert.Contains("You Win!",l);
		Assert.Contains("Credits:105",l);
		clic("double");
		l=dobla(7,7);
		Assert.Contains("It's a tie",l);
		Assert.Contains("Credits:105",l);
		clic("double");
		s=string.Join("\n",dobla(1,13));
		Assert.Contains("Credits:95",lineas(s));
		Assert.Contains("Win:0",lineas(s));
		Assert.False(puede(s,"double"));
	}

	[Fact]
	public void opciones_cambian_el_tope_y_el_sonido() {
		string s=clic("options");
		Assert.Contains("view: x=18 y=23",lineas(s));
		string[] l=lineas(clic("tier3"));
		Assert.Contains("Max Bet:20",l);
		Assert.Contains("Bet:20",l);
		// 800*20=16000 and 50*20=1000. ibmax is saved as 2 because the tiers count from 0.
		Assert.Contains("16000 1000 500 180 120 80 60 40 20",l);
		Assert.Equal(2,PlayerPrefs.GetInt("ibmax"));

		clic("back","deal","options");
		l=lineas(clic("tier1"));
		Assert.Contains("Max Bet:5",l);
		// Lowering the maximum to 5 leaves the current bet of 20 in place.
		Assert.Contains("Bet:20",l);

		Assert.Contains("Sound FX On",lineas(clic("sound")));
		Assert.Equal(0,AudioListener.volume);
		Assert.Equal(0,PlayerPrefs.GetInt("sonido"));
		s=clic("back");
		Assert.Contains("view: x=0 y=23",lineas(s));
		// The sounds line is empty because the stub records no clip at zero volume. The panel has
		// closed, so tier1 is no longer clickable.
		Assert.Contains("sounds: ",lineas(s));
		Assert.False(puede(s,"tier1"));
	}

	[Fact]
	public void sin_sonido_guardado_el_arranque_calla() {
		PlayerPrefs.SetInt("sonido",0);
		// The volume is set back to 1 first, so the test shows that launching reads the saved 0
		// and mutes.
		AudioListener.volume=1;
		relanza();
		Assert.Contains("sounds: ",lineas(clic("deal")));
	}

	[Fact]
	public void bono_cada_cuatro_horas() {
		Assert.Contains("Bonus:03:59:5",juego.pantalla());
		bono_vencido();
		Assert.Contains("Collect Bonus",lineas(juego.pantalla()));
		string s=clic("bonus");
		// Collecting adds 100 credits and opens the rate panel. A second click pays nothing more,
		// and 60 frames, one simulated second, leave the countdown just under four hours.
		Assert.Contains("Credits:200",lineas(s));
		Assert.True(puede(s,"ratenow"));
		Assert.True((DateTime.Now-DateTime.Parse(PlayerPrefs.GetString("tiempo"))).TotalMinutes<1);
		Assert.Contains("Credits:200",lineas(clic("bonus")));
		for (int i=0;i<60;i++) motor.cuadro();
		Assert.Contains("Bonus:03:59:5",juego.pantalla());
		s=clic("back");
		Assert.Contains("view: x=0 y=23",lineas(s));
		Assert.False(puede(s,"ratenow"));

		// Collected under one date order, read back under another.
		CultureInfo cultura=CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture=(CultureInfo)cultura.Clone();
		// The collection date is written while dates format as day.month.year and is read back
		// under the restored culture; the countdown must still show a fresh four hours.
		CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern="dd.MM.yyyy";
		bono_vencido();
		clic("bonus");
		CultureInfo.CurrentCulture=cultura;
		relanza();
		Assert.Contains("Bonus:03:59:5",juego.pantalla());
	}

	[Fact]
	public void valorar_abre_la_tienda_una_vez() {
		bono_vencido();
		clic("bonus");
		string[] l=lineas(clic("ratenow"));
		Assert.Contains("opened: market://details?id=APP_PACKAGE_ID",l);
		Assert.Contains("view: x=0 y=23",l);
		Assert.Equal(1,PlayerPrefs.GetInt("rate"));
		bono_vencido();
		l=lineas(clic("bonus"));
		// Rating sets rate to 1, so the next bonus pays 100 (200 to 300) without opening the rate
		// panel again.
		Assert.Contains("Credits:300",l);
		Assert.Contains("view: x=0 y=23",l);
	}

	[Fact]
	public void botones_mandan_solo_si_se_puede_y_opciones_siempre() {
		Assert.Equal(6.27f,p.cartas[2].transform.position.x,2);
		principal.puedo_darle=false;
		// With puedo_darle false the bet stays at 5, while options still apply the tier2 maximum
		// of 10.
		Assert.Contains("Bet:5",lineas(clic("betone")));
		principal.puedo_darle=true;
		clic("options");
		principal.puedo_darle=false;
		Assert.Contains("Max Bet:10",lineas(clic("tier2")));
	}

	[Fact]
	public void escape_sale() {
		juego.escribe("escape");
		Assert.True(Application.salir);
	}

	[Fact]
	public void tienda_rechaza_sin_pago_y_suma_con_pago() {
		Assert.True(puede(clic("buy"),"item1"));
		string[] l=lineas(clic("item1"));
		Assert.Contains("Purchase failed: no store service",l);
		Assert.Contains("Credits:100",l);
		p.tienda.GetComponent<cobro>().pagado=true;
		string s=clic("item2");
		// Without payment credits stay at 100. With pagado set, item2 adds 3000 and the store
		// panel closes.
		Assert.Contains("Credits:3,100",lineas(s));
		Assert.Contains("view: x=0 y=23",lineas(s));
		Assert.False(puede(s,"item1"));
	}
}
