/*
 * Runs a five-card draw poker game in Unity. It lays out the camera for the screen's aspect ratio,
 * keeps credits, points and settings in PlayerPrefs, deals from a shuffled 52-card array, ranks
 * the final hand and pays from multiplier tables. The static estado drives each round: -1 before
 * the first deal, 0 while holds are chosen, 1 after scoring, 2 while a double-up pick is open, and
 * -2 while animations run, when deal does nothing. deal goes from -1 or 1 to 0, then on its next
 * call draws replacements and hands off to ordena, which scores the hand and starts puntos for a
 * paying hand. doble and doblefin gamble the last win on a high card, and FixedUpdate counts down
 * to a timed bonus that collect pays.
 */
using UnityEngine;
using System.Collections;

public class principal : MonoBehaviour {
	
	/// <summary>
	/// Fixed positions: 0 to 8 play per winning hand (ganador-1), 9 on bet changes, 10 on a deal,
	/// 11 when the bonus is ready, 12 for menus and doubling, 13 and 14 for wins and credits, and
	/// 15 for each card turned up, so at least 16 clips are needed.
	/// </summary>
	public AudioClip[] sonidos;
	public GameObject tienda;
	public GameObject rate;
	public GameObject options;
	/// <summary>
	/// Five paytable columns: 0 to 3 show valores1 times bets 1 to 4, and column 4 shows valores2
	/// times the current max bet.
	/// </summary>
	public TextMesh[] pays;
	
	public TextMesh tmaxbet;
	
	public Transform top;
	public Transform botton;
	public bool nomoney;
	
	/// <summary>
	/// The next Time.time at which FixedUpdate refreshes the bonus countdown.
	/// </summary>
	public float nextActionTime = 0.0f;
	public bool bonuslisto;
	
	/// <summary>
	/// Cycles 1, 2, 3, 4, then the max bet. Any bet above 4 is paid from valores2 instead of
	/// valores1.
	/// </summary>
	int bet;
	public TextMesh tbet;
	
	int credits;
	public TextMesh tcredits;
	
	int win;
	public TextMesh twin;
	
	public int points;
	public TextMesh tpoints;
	
	public int ibmax;
	
	public TextMesh ttime;
	
	/// <summary>
	/// Max-bet sizes picked by ibmax. valores1 and valores2 hold nine multipliers each, indexed by
	/// ganador-1.
	/// </summary>
	public int[] valoresmax;
	public int[] valores1;
	public int[] valores2;
	
	
	public GameObject[] cartas;
	
	/// <summary>
	/// mano holds ranks 1 to 13, with ace as 1, and pinta holds suits, both copied from the cards
	/// when scoring.
	/// </summary>
	public int[] mano;
	public int[] pinta;
	/// <summary>
	/// Card numbers 1 to 52. Slots 0 to 4 are dealt, and slot 5+i replaces the card at position i
	/// on the draw.
	/// </summary>
	public int[] mazo;
	
	public TextMesh texto;
	public string[] textos;
	/// <summary>
	/// 0 means no win, and 1 to 9 run from jacks or better up to royal flush.
	/// </summary>
	public int ganador;
	
	public ParticleEmitter fx_gana;
	
	/// <summary>
	/// Cleared when a deal starts and set again once the cards are face up.
	/// </summary>
	public static bool puedo_darle;
	public static int estado=-1;
	
	/// <summary>
	/// Gates betone, betmax and the bet reset in smaxbet. It is false from a paid deal until ordena
	/// finishes.
	/// </summary>
	bool canbet;
	
	/// <summary>
	/// The moment the bonus becomes collectable, four hours after the saved time.
	/// </summary>
	System.DateTime tiempo;
	/// <summary>
	/// 1 once the player has chosen to rate. While it is 0, each collect opens the rate panel.
	/// </summary>
	int brate;
	
	bool bdoble;
	
	/// <summary>
	/// Index of the dealer's face-up card in the double-up round.
	/// </summary>
	int banca;
	
	public TextMesh textoerror;
	public string[] latienda;
	
	
	public int sonido;
	public TextMesh tsonido;
	
	public GameObject botdoble;
	
	public IEnumerator Start() {
		textoerror.text=string.Empty;
		texto.text="Welcome to a Video Poker Challenge";
		
		estado=-1;
		
		Application.targetFrameRate = 60;
		
		// At 4:3 (prop 1.3333) this gives y 23 and z 1.6. At 16:9 (prop about 1.778), y is about
		// 23 - 6.0 = 17.0 and z is about 0.0, so wider screens pull the camera lower and the two
		// bars together.
		float prop=1f*Screen.width/Screen.height;
		float y = 23 - (prop-1.3333f)*13.5f ;
		transform.position = new Vector3(transform.position.x , y , transform.position.z);
		
		float z = 1.6f - (prop-1.3333f)*3.6f ;
		top.position= new Vector3(top.position.x,top.position.y, z);
		// The bottom bar mirrors the top bar across z = 0.
		z = -top.position.z;
		botton.position= new Vector3(botton.position.x,botton.position.y, z);
		
		for(int i=0;i<5;i++) cartas[i].active=false;
		for(int i=0;i<52;i++) mazo[i]=i+1;
		
		revuelve();
		// GetInt returns 0 for a missing key, so only a first run seeds these defaults.
		if(PlayerPrefs.GetInt("recien")==0){
			PlayerPrefs.SetInt("recien",1);
			PlayerPrefs.SetInt("credits",100);
			PlayerPrefs.SetInt("points",0);
			PlayerPrefs.SetInt("ibmax",0);
			PlayerPrefs.SetInt("sonido",1);
			// The time is stored and read back in the invariant culture, so a change of the device's
			// language or region does not change how it reads.
			PlayerPrefs.SetString("tiempo", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
			PlayerPrefs.SetInt("rate",0);
		}
		
		tiempo=System.DateTime.Parse(PlayerPrefs.GetString("tiempo"),System.Globalization.CultureInfo.InvariantCulture);
		tiempo=tiempo.AddHours(4);
		
		credits=PlayerPrefs.GetInt("credits");
		points=PlayerPrefs.GetInt("points");
		brate=PlayerPrefs.GetInt("rate");
		
		sonido=PlayerPrefs.GetInt("sonido");
		if(sonido==1) tsonido.text="Sound FX Off";
		else tsonido.text="Sound FX On";
		// The volume is exactly 0 or 1, so the toggle mutes or restores all audio.
		AudioListener.volume = sonido;
		
		ibmax=PlayerPrefs.GetInt("ibmax");
		tmaxbet.text="<color=#c5dfc7>Max Bet:</color><b>"+valoresmax[ibmax]+"</b>";
		
		// Each value is put in front of the text, so valores[0] ends up at the bottom of a column.
		// For example, column 1 lists 2*valores1[j].
		for(int i=0;i<5;i++){
			pays[i].text=string.Empty;
			for(int j=0;j<9;j++){
				if(i<4) pays[i].text=((i+1)*valores1[j])+"\n"+pays[i].text;
				else pays[i].text=(valoresmax[ibmax]*valores2[j])+"\n"+pays[i].text;
			}
		}
		
		bet=valoresmax[ibmax];
		
		options.active=false;
		rate.active=false;
		tienda.active=false;
		
		
		actualiza_textos();
		
		canbet=true;
		
		// The cards drop in 0.1 s apart, and taps are enabled only after all five have landed.
		yield return new WaitForSeconds(1);
		for (int i=0;i<5;i++){
			cartas[i].active=true;
			cartas[i].transform.GetChild(0).animation.Play("cae");
			yield return new WaitForSeconds(0.1f);
		}
		
		puedo_darle=true;	
	}
	
	public void gosonido(){
		if(sonido==1) sonido=0;
		else sonido=1;
		PlayerPrefs.SetInt("sonido",sonido);
		if(sonido==1) tsonido.text="Sound FX Off";
		else tsonido.text="Sound FX On";
		AudioListener.volume = sonido;
	}
	
	/// <summary>
	/// The product id is looked up in latienda, and its index picks the credit amount, so latienda
	/// must follow the order of valoresp. A match at index 2 adds 10000 credits.
	/// </summary>
	public void comprado(string cual){
		int[] valoresp={500,3000,10000,500000,1000000,50000000};
		int q=-1;
		
		for(int i=0;i<latienda.Length;i++) if(latienda[i]==cual){q=i; break;}
		
		print("comprado "+q);
		
		StartCoroutine(back());
		credits+=valoresp[q];
		actualiza_textos();
		
		
		AudioSource.PlayClipAtPoint(sonidos[14],transform.position);
		
	}
	
	public void mensaje(string cual){
		print(cual);
		textoerror.text=cual;
	}
	
	public void buy(){
		AudioSource.PlayClipAtPoint(sonidos[12],transform.position);
		tienda.active=true;
		StartCoroutine(ruedacamara());
	}
	
	/// <summary>
	/// Slides the camera from x 1 to 18, one unit per frame, onto the panels. back reverses this
	/// and hides all three panels only after the camera reaches 0.
	/// </summary>
	public IEnumerator ruedacamara() {
		for(int i=1;i<19;i++) {
			transform.position= new Vector3(i , transform.position.y , transform.position.z);
			yield return null;
		}
		transform.position=new Vector3(18 , transform.position.y , transform.position.z);
	}
	
	public void goopciones(){
		AudioSource.PlayClipAtPoint(sonidos[12],transform.position);
		options.active=true;
		StartCoroutine(ruedacamara());
	}
	
	public void abre_rate(){
		AudioSource.PlayClipAtPoint(sonidos[12],transform.position);
		rate.active=true;
		StartCoroutine(ruedacamara());
	}
	
	public void ratenow(){
		Application.OpenURL("market://details?id=APP_PACKAGE_ID");
		StartCoroutine(back());
		PlayerPrefs.SetInt("rate",1);
		brate=1;
	}
	
	public IEnumerator back() {
		for(int i=1;i<19;i++) {
			transform.position= new Vector3(18-i , transform.position.y , transform.position.z);
			yield return null;
		}
		transform.position=new Vector3(0 , transform.position.y , transform.position.z);
		options.active=false;
		rate.active=false;
		tienda.active=false;
	}
	
	/// <summary>
	/// Only the max column of the paytable changes. The bet follows the new max only when it was
	/// already at max (above 4) and betting is open.
	/// </summary>
	public void smaxbet(int q){
		
		ibmax=q;
		tmaxbet.text="<color=#c5dfc7>Max Bet:</color><b>"+valoresmax[ibmax]+"</b>";
		PlayerPrefs.SetInt("ibmax",q);
		pays[4].text=string.Empty;
		for(int j=0;j<9;j++) pays[4].text=(valoresmax[ibmax]*valores2[j])+"\n"+pays[4].text;
		if(bet>4 && canbet){
			bet=valoresmax[ibmax];
			actualiza_textos();
		}
	}
	
	public IEnumerator fx(){
		fx_gana.emit=true;
		yield return new WaitForSeconds(0.5f);
		fx_gana.emit=false;
	}
	
	public void betone(){
		
		if(canbet){
			AudioSource.PlayClipAtPoint(sonidos[9],transform.position);
			if(bet<4) bet++;
			else if (bet==4) bet=valoresmax[ibmax];
			else bet=1;
			actualiza_textos();
		}
	}
	
	public void betmax(){
		if(canbet){
			AudioSource.PlayClipAtPoint(sonidos[9],transform.position);
			bet=valoresmax[ibmax];
			actualiza_textos();
			// Max bet also deals at once.
			StartCoroutine(deal());
		}
	}
	
	/// <summary>
	/// Credits and points are saved on every refresh, so every change made through here persists.
	/// </summary>
	public void actualiza_textos(){
		tbet.text="<color=#c5dfc7>Bet:</color><b><i>"+ bet.ToString("n0")+"</i></b>";
		tcredits.text="<color=#c5dfc7>Credits:</color><b>"+ credits.ToString("n0")+"</b>";
		twin.text="<color=#c5dfc7>Win:</color><b>"+ win.ToString("n0")+"</b>";
		tpoints.text="<color=#c5dfc7>Points:</color><b>"+ points.ToString("n0")+"</b>";
		PlayerPrefs.SetInt("credits",credits);
		PlayerPrefs.SetInt("points",points);
	}
	
	public void vacio() {}
	
	public IEnumerator puntos() {
		yield return new WaitForSeconds(0.25f);
		StartCoroutine(fx());
		
		// For example, a bet of 3 with two pair (ganador 2) wins 3*valores1[1]. Points rise by the
		// same amount as credits.
		if(bet<5) win=bet*valores1[ganador-1];
		else win=bet*valores2[ganador-1];
		
		credits+=win;
		points+=win;
		actualiza_textos();
		
		texto.text=textos[ganador-1];
		AudioSource.PlayClipAtPoint(sonidos[13],transform.position);
		
		yield return new WaitForSeconds(0.25f);
		
		AudioSource.PlayClipAtPoint(sonidos[ganador-1],transform.position);
		botdoble.active=true;	
	}
	
	public IEnumerator doble() {
		AudioSource.PlayClipAtPoint(sonidos[12],transform.position);
		estado=-2;
		
		// The win is taken back first. doblefin then returns it on a tie, returns twice it on a
		// win, and returns nothing on a loss. With a win of 50, the net change is -50, 0 or +50.
		credits-=win;
		actualiza_textos();
		
		botdoble.active=false;
		bdoble=true;
		botton.active=false;
		
		texto.text=string.Empty;
		
		for(int i=0;i<5;i++){
			StartCoroutine(cartas[i].transform.GetChild(0).GetComponent<carta>().quitahold());
			cartas[i].transform.GetChild(0).animation.Play("tapa");
			cartas[i].transform.GetChild(0).GetComponent<carta>().cogido=false;
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.25f);
		// The reshuffle puts fresh cards on all five faces.
		revuelve();
		
		
		// Only the dealer card at index banca is turned up. The player picks one of the others.
		banca=Random.Range(0,5);
		cartas[banca].transform.GetChild(0).animation.Play("destapa");
		StartCoroutine(cartas[banca].GetComponent<pos_carta>().fx());
		cartas[banca].transform.GetChild(0).GetComponent<carta>().cogido=true;
		
		yield return new WaitForSeconds(0.1f);
		AudioSource.PlayClipAtPoint(sonidos[15],transform.position);
		
		texto.text="Pick the high card";
		
		estado=2;
	}
	
	public IEnumerator doblefin(int b){
		bdoble=false;
		botton.active=true;
		int a=cartas[banca].transform.GetChild(0).GetComponent<carta>().mano;
		
		// Aces count as 14 so they beat kings. The three checks exclude each other, and a tie or
		// win offers another double.
		if(a==1) a=14;
		if(b==1) b=14;
		if(a>b){
			texto.text=string.Empty;
			win=0;
		}
		if(a==b) {
			credits+=win;
			texto.text="It's a tie";
			botdoble.active=true;
		}
		if(b>a){
			texto.text="You Win!";
			win*=2;
			credits+=win;
			botdoble.active=true;
			AudioSource.PlayClipAtPoint(sonidos[14],transform.position);
		}
		
		actualiza_textos();
		yield return new WaitForSeconds(0.25f);
		// Back to state 1 so a new deal can start.
		estado=1;
	}
	
	
	public IEnumerator deal() {
		
		
		// These two lines run on every call, even when no branch below applies.
		texto.text=string.Empty;
		botdoble.active=false;
		
		// In state 1 with too few credits, nothing else happens.
		if(estado==1 && credits>=bet) {
			estado=-2;
			AudioSource.PlayClipAtPoint(sonidos[10],transform.position);
			
			canbet=false;
			puedo_darle=false;
			credits-=bet;
			points+=bet;
			actualiza_textos();
			for(int i=0;i<5;i++) {
				cartas[i].transform.GetChild(0).animation.Stop("escala");
				yield return null;
			}
			
			for(int i=0;i<5;i++){
				StartCoroutine(cartas[i].transform.GetChild(0).GetComponent<carta>().quitahold());
				// Only cards already face up get the flip-down animation. All cards are then
				// marked so the next steps treat them alike.
				if(cartas[i].transform.GetChild(0).GetComponent<carta>().cogido) cartas[i].transform.GetChild(0).animation.Play("tapa");
				cartas[i].transform.GetChild(0).GetComponent<carta>().cogido=true;
				yield return new WaitForSeconds(0.1f);
			}
			
			yield return new WaitForSeconds(0.25f);
			revuelve();
			
			for(int i=0;i<5;i++){
				cartas[i].transform.GetChild(0).animation.Play("destapa");
				StartCoroutine(cartas[i].GetComponent<pos_carta>().fx());
				yield return new WaitForSeconds(0.1f);
				AudioSource.PlayClipAtPoint(sonidos[15],transform.position);
			}
			
			puedo_darle=true;
			yield return new WaitForSeconds(0.3f);
			texto.text="Tap to Hold";
			estado=0;
		}
		else if(estado==0) {
			estado=-2;
			AudioSource.PlayClipAtPoint(sonidos[10],transform.position);
			
			puedo_darle=false;
			canbet=false;
			
			// Held cards stay face up and keep their rank. Only the others are flipped and
			// redrawn.
			for(int i=0;i<5;i++) if(!cartas[i].transform.GetChild(0).GetComponent<carta>().hold.active) {
				cartas[i].transform.GetChild(0).animation.Play("tapa");
				yield return new WaitForSeconds(0.1f);
			}
			
			yield return new WaitForSeconds(0.75f);
			for(int i=0;i<5;i++) if(!cartas[i].transform.GetChild(0).GetComponent<carta>().hold.active){
				// Each position draws its own card from mazo[5..9], which are never among the
				// first five dealt.
				cartas[i].transform.GetChild(0).GetComponent<carta>().num=mazo[5+i];
				cartas[i].transform.GetChild(0).GetComponent<carta>().calculacarta();
				cartas[i].transform.GetChild(0).animation.Play("destapa");
				yield return new WaitForSeconds(0.1f);
				AudioSource.PlayClipAtPoint(sonidos[15],transform.position);
			} else StartCoroutine(cartas[i].transform.GetChild(0).GetComponent<carta>().quitahold());
			
			
			
			estado=0;
			StartCoroutine(ordena());
		}
		
		// Both branches above leave estado at 0, so only a call made in state -1 gets here. That
		// first hand was already set by revuelve in Start, so it only needs turning up.
		if(estado==-1 && credits>=bet) {
			estado=-2;
			AudioSource.PlayClipAtPoint(sonidos[10],transform.position);
			puedo_darle=false;
			canbet=false;
			
			credits-=bet;
			points+=bet;
			actualiza_textos();
			
			for(int i=0;i<5;i++){
				// The animation is rewound so it plays forward from the start.
				cartas[i].transform.GetChild(0).animation["destapa"].normalizedTime=0;
				cartas[i].transform.GetChild(0).animation["destapa"].speed=1;
				cartas[i].transform.GetChild(0).animation.Play("destapa");
				StartCoroutine(cartas[i].GetComponent<pos_carta>().fx());
				yield return new WaitForSeconds(0.1f);
				AudioSource.PlayClipAtPoint(sonidos[15],transform.position);
			}
			
			puedo_darle=true;
			yield return new WaitForSeconds(0.3f);
			texto.text="Tap to Hold";
			estado=0;
			
		}	
	}
	
	public IEnumerator ordena(){
		if(estado==0){
			for(int i=0;i<5;i++){
				mano[i]=cartas[i].transform.GetChild(0).GetComponent<carta>().mano;
				pinta[i]=cartas[i].transform.GetChild(0).GetComponent<carta>().pinta;
			}
			
			
			int[] mano2=new int[5];
			
			ganador=0;
			
			int im=0;
			int ii=0;
			
			// Selection sort into mano2 in descending order. Each picked entry is set to 0, below
			// any rank. For example, 5,1,13,5,9 becomes 13,9,5,5,1, and an ace always sorts last.
			for(int i=0;i<5;i++) {
				im=i;
				for(int j=0;j<5;j++) if(mano[j]>mano[im]) im=j;
				mano2[i]=mano[im];
				mano[im]=0;
			}
			
			//jacks or better	
			ii=0;
			// Exactly two of a rank counts, so a third jack falls to the three-of-a-kind check.
			for(int i=0;i<5;i++) if(mano2[i]==11) ii++;
			if(ii==2) ganador=1;
			ii=0;
			for(int i=0;i<5;i++) if(mano2[i]==12) ii++;
			if(ii==2) ganador=1;
			ii=0;
			for(int i=0;i<5;i++) if(mano2[i]==13) ii++;
			if(ii==2) ganador=1;
			ii=0;
			for(int i=0;i<5;i++) if(mano2[i]==1) ii++;
			if(ii==2) ganador=1;
			
			//two pair
			if(((mano2[0]==mano2[1]) && (mano2[2]==mano2[3])) || ((mano2[1]==mano2[2]) && (mano2[3]==mano2[4])) || ((mano2[0]==mano2[1]) && (mano2[3]==mano2[4]))) ganador=2;
			
			//three oak
			if(((mano2[0]==mano2[1]) && (mano2[1]==mano2[2])) || ((mano2[1]==mano2[2]) && (mano2[2]==mano2[3])) || ((mano2[2]==mano2[3]) && (mano2[3]==mano2[4]))) ganador=3;
			
			//straight
			if(((mano2[0]-1==mano2[1]) && (mano2[1]-1==mano2[2]) && (mano2[2]-1==mano2[3]) && (mano2[3]-1==mano2[4])) || (mano2[0]==13 && mano2[1]==12 && mano2[2]==11 && mano2[3]==10 && mano2[4]==1)) ganador=4;
		
			//flush
			if(pinta[0]==pinta[1] && pinta[1]==pinta[2] && pinta[2]==pinta[3] && pinta[3]==pinta[4]) {
				
				//straight flush
				if(ganador==4) {
					ganador=8;
				
					//royal flush
					if(mano2[0]==13 && mano2[1]==12 && mano2[2]==11 && mano2[3]==10 && mano2[4]==1) ganador=9;
				} else ganador=5;
			}
			
			//full house
			if(((mano2[0]==mano2[1]) && (mano2[2]==mano2[3]) && (mano2[3]==mano2[4])) || ((mano2[3]==mano2[4]) && (mano2[0]==mano2[1]) && (mano2[1]==mano2[2]))) ganador=6;
			
			//four of a kind
			if(((mano2[0]==mano2[1]) && (mano2[1]==mano2[2]) && (mano2[2]==mano2[3])) || ((mano2[1]==mano2[2]) && (mano2[2]==mano2[3]) && (mano2[3]==mano2[4]))) ganador=7;
			
			// The payout runs as its own coroutine, so the state moves to 1 at once while it
			// animates.
			if(ganador>0) StartCoroutine(puntos());
			
			estado=1;
			puedo_darle=true;
			canbet=true;
			
			yield return new WaitForSeconds(0.25f);
			// Cards pulse one after another only while puedo_darle stays true. A new deal clears
			// it and stops the loop.
			for(int i=0;i<5;i++) if (puedo_darle) {
				cartas[i].transform.GetChild(0).animation["escala"].normalizedTime=0;
				cartas[i].transform.GetChild(0).animation["escala"].speed=1;
				cartas[i].transform.GetChild(0).animation.Play("escala");
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	
	public void revuelve() {
		int j1,j2,tmp;
		// 1000 swaps of two random positions out of 52. Then the first five are put on the cards.
		for(int i=0;i<1000;i++){
			j1=Random.Range(0, 52);
			j2=Random.Range(0, 52);
			tmp = mazo[j1];
       		mazo[j1] = mazo[j2];
       		mazo[j2] = tmp;
		}
		for(int i=0;i<5;i++){
			cartas[i].transform.GetChild(0).GetComponent<carta>().num=mazo[i];
			cartas[i].transform.GetChild(0).GetComponent<carta>().calculacarta();
		}
	}
	
	public void collect(){
		if(bonuslisto){
			AudioSource.PlayClipAtPoint(sonidos[14],transform.position);
			credits+=100;
			actualiza_textos();

			// The new deadline is now plus four hours. Saving it in the invariant culture keeps it
			// readable by Start.
			tiempo=System.DateTime.Now;
			PlayerPrefs.SetString("tiempo", tiempo.ToString(System.Globalization.CultureInfo.InvariantCulture));
			tiempo=tiempo.AddHours(4);
			bonuslisto=false;
			nomoney=false;
			puedo_darle=true;
			
			if(brate==0) abre_rate();				
		}
	}

    public void Update(){
		if (Input.GetKeyDown("escape")) Application.Quit();
    }

    public void FixedUpdate(){
		if(!bonuslisto){
			// Checks at most once per game second. Adding 1 instead of resetting lets it catch up
			// one step per fixed update after a stall.
			if(  Time.time > nextActionTime ) {
				nextActionTime += 1;
        		System.DateTime now=System.DateTime.Now;
				// Once the bonus is ready, the countdown stops until collect clears bonuslisto.
				if(tiempo<=now){
					bonuslisto=true;
					ttime.text="<color=#00ffffff>Collect Bonus</color>";
					AudioSource.PlayClipAtPoint(sonidos[11],transform.position);
				}
				else{
					System.TimeSpan t=tiempo-now;
					// The hours never show more than 23, since the gap is at most 4 hours.
					ttime.text="<color=#c5dfc7>Bonus:</color><b>"+string.Format("{0:00}:{1:00}:{2:00}",t.Hours,t.Minutes,t.Seconds)+"</b>";
						
				}
			}
		}
    }
	
	
}
