/*
 * Runs a timed word-unscramble round. A word and its definition are read by the same attribute
 * index from an XML text asset. The word's letters go on shuffled buttons, and each tap fills the
 * first empty answer slot. Respuesta holds the answer with '0' in each empty slot, and
 * letraRespuesta0–4 record which button tag fills each slot; PressButton, ResolverLetra and
 * QuitarLetra keep both in step with the slot visuals. NIVEL, set from the slider in NewPartida,
 * picks four or five letters and must be set before NewCombinacion and NewStyleButtons run. A
 * complete answer leads through CorrectaTimer to Correcta (point, new word) or through ErrorTimer
 * to Error (same word, letters restored), while Alerta("TIEMPO") ends the game through
 * QuitarAlerta.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{

	//--------------------Aquí se Programan las Preguntas--------------------
	public string Respuesta = "0000";
	/// <summary>
	/// Current word drawn from the XML. After NewStyleButtons each letter button shows Palabra at
	/// the index held in its own name, and a full Respuesta is compared with this string.
	/// </summary>
	public string Palabra;
	/// <summary>
	/// Definition read from the same attribute index as Palabra and shown in the Text on this
	/// object.
	/// </summary>
	public string DescripcionTxt = string.Empty;
	//-----------------------------------------------------------------------

	int puntos; // Inicia los puntos en 0
    public Text rachaText; // Aquí se mostraran los puntos
    public GameObject tiempo; //Se invoca el script de tiempo
    /// <summary>
    /// Its children 0–4 are the answer slots. Each has a Button, a CanvasRenderer and, in its first
    /// child, the Text that shows the placed letter.
    /// </summary>
    public GameObject respuestaInstance; // Aquí se buscarán las letras para añadirlas al punto de respuesta
    public GameObject alerta;
    public GameObject pudiste;
    public GameObject final;
    public GameObject Linea1;
    public GameObject Linea2;
    public GameObject Linea3;
    public GameObject Linea4;
    public GameObject Linea5;
    public GameObject Linea6;
    public Salir salir;
    public GameObject Nivel2Boton;
    public GameObject Nivel2Respuesta;
    public Button BotonSi;
    /// <summary>
    /// 1 means four letters and 2 means five; NewPartida overwrites it from sliderNivel before
    /// anything reads it.
    /// </summary>
    public int NIVEL = 1;//establece nivel
    public AudioSource ErrorAudio;
    public Slider sliderNivel;

    //variables del reader
    TextAsset txtAsset;
	/// <summary>
	/// Shared by NewCombinacion and NewDescriptions: the second keeps reading forward from the
	/// element where the first stopped.
	/// </summary>
	XmlTextReader reader;
	XmlTextWriter writer;

	/// <summary>
	/// Flips on every draw so words alternate between the lower and upper part of the attribute
	/// list. It starts false, so the first draw comes from the upper part.
	/// </summary>
	bool turno;
	/// <summary>
	/// Attribute index of the current word, reused to fetch its definition.
	/// </summary>
	int index;

	/// <summary>
	/// Tag (0–4) of the letter button placed in answer slot 0, or 6 when the slot is empty.
	/// QuitarLetra adds 5 to reach the button child and uses the bare value for the child hidden
	/// while the letter is in use. The next four fields do the same for slots 1–4.
	/// </summary>
	int letraRespuesta0;
	int letraRespuesta1;
	int letraRespuesta2;
	int letraRespuesta3;
	int letraRespuesta4;
	int LargoRespuesta;

	/// <summary>
	/// Loads the asset named "repo" from a Resources folder. The cast to TextAsset assumes that
	/// asset is a text file.
	/// </summary>
	void Awake()
	{
		txtAsset = (TextAsset)Resources.Load ("repo"); 
		reader = new XmlTextReader (new StringReader (txtAsset.text));
	}

	//Crea una nueva partida con una nueva combinacion de letras
	public void NewPartida()
	{

        // Logs the raw slider value, not NIVEL, so level 2 is reported as 1.
        GoogleAnalytics.instance.LogScreen("Nivel: "+sliderNivel.value.ToString());

        // A slider value of exactly 1 selects the five-letter level; any other value selects level
        // 1.
        if (sliderNivel.value==1) {
            // nivel es 2


            NIVEL = 2;
            //activa las letras y la respuesta a 5
            Nivel2Boton.SetActive(true);
            Nivel2Respuesta.SetActive(true);


            //acomoda posiciones para 5
            respuestaInstance.transform.localScale = new Vector3(0.8f, 0.8f);
            // The answer row is shrunk to 0.8 and recentred so five slots fit where four fit on
            // level 1.
            respuestaInstance.transform.localPosition = new Vector3(0, 70);

            // Children 0–3 sit 44 units below letter buttons 5–8 at the same x. These are the
            // children PressButton hides while the matching letter is in use.
            transform.GetChild(0).localPosition = new Vector3(-215, -200);
            transform.GetChild(1).localPosition = new Vector3(215, -200);
            transform.GetChild(2).localPosition = new Vector3(-215, -465);
            transform.GetChild(3).localPosition = new Vector3(215, -465);

            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            // Child 4 is shown only on level 2. The position of child 9 is not set here on either
            // level.
            transform.GetChild(4).gameObject.SetActive(true);

            transform.GetChild(5).localPosition = new Vector3(-215, -156);
            transform.GetChild(6).localPosition = new Vector3(215, -156);
            transform.GetChild(7).localPosition = new Vector3(-215, -421);
            transform.GetChild(8).localPosition = new Vector3(215, -421);
        }
        else
        {
            // nivel es 1
            NIVEL = 1;
            // deshabilitar las letras y respuesta a 4
            Nivel2Boton.SetActive(false);
            Nivel2Respuesta.SetActive(false);


            //acomoda posiciones para 4
            respuestaInstance.transform.localScale = new Vector3(1f, 1f);
            // Level 1 keeps the answer row at full scale and shifted 80 units right, with button
            // columns at ±140 instead of ±215.
            respuestaInstance.transform.localPosition = new Vector3(80, 0);

            transform.GetChild(0).localPosition = new Vector3(-140, -200);
            transform.GetChild(1).localPosition = new Vector3(140, -200);
            transform.GetChild(2).localPosition = new Vector3(-140, -465);
            transform.GetChild(3).localPosition = new Vector3(140, -465);

            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(4).gameObject.SetActive(false);

            transform.GetChild(5).localPosition = new Vector3(-140, -156);
            transform.GetChild(6).localPosition = new Vector3(140, -156);
            transform.GetChild(7).localPosition = new Vector3(-140, -421);
            transform.GetChild(8).localPosition = new Vector3(140, -421);
        }

        // Passing 0 always resets the score to 0 on either level, because ModificarPuntos checks
        // for zero after adding.
        ModificarPuntos (0); // reinicia los puntos en cero
		// Order matters: NewCombinacion reads NIVEL set above, and NewStyleButtons needs the
		// Palabra that NewCombinacion fills.
		NewCombinacion (); // asigna una nueva palabra nueva
		NewStyleButtons (); // asigna una nuevo orden de letras a los btn
		BorrarRespuesta (); // limpia la zona de respuestas
                            //Reinicia las respuestas
        if (NIVEL==1)
        {
            // The number of '0' characters must equal the number of letters, or the all-filled
            // check in PressButton never passes.
            Respuesta = "0000";
        }
        else
        {
            Respuesta = "00000";
        }
		LargoRespuesta = 1;
		// 6 marks an empty slot because tags only run from 0 to 4.
		letraRespuesta0 = 6;
		letraRespuesta1 = 6;
		letraRespuesta2 = 6;
		letraRespuesta3 = 6;
		letraRespuesta4 = 6;

		//Incrementa y Reinicia el tiempo
		tiempo.GetComponent<ProgressiveTime> ().timeLeft += 20f;
		tiempo.GetComponent<ProgressiveTime> ().Pausa = false; //reinicia la pausa

		//Desactivar mensaje de la alerta
		pudiste.gameObject.SetActive(false);
        tiempo.gameObject.SetActive (true);
		alerta.gameObject.SetActive (false);
    }
    //Muestra la siguiente combinación desordenada
    void NewCombinacion()
    {
		// A fresh reader is made on every call so the search starts from the top of the text.
		// NewDescriptions then continues with this same reader.
		reader = new XmlTextReader (new StringReader(txtAsset.text)); // inicia el reader desde el inicio
		if (txtAsset != null) {
			// Read also visits end tags with the same name, but the method returns on the first
			// match, which is the start tag where the attributes are.
			while (reader.Read ()) {
                if (NIVEL == 1)
                {
                    // nivel 1
                    if (reader.Name == "Palabras4")
                    {
                        // turno alternates draws between the lower and upper part of the attribute
                        // list. Random.Range with ints excludes the upper bound, so level 1 draws
                        // 0–109 and then 110–222.
                        if (turno == true)
                        {
                            // GetAttribute(int) throws when the index is not below the attribute
                            // count, so the Palabras4 element needs at least 223 attributes.
                            index = UnityEngine.Random.Range(0, 110);
                            turno = false;
                        }
                        else
                        {
                            index = UnityEngine.Random.Range(110, 223);
                            turno = true;
                        }
                        // The word's position in the attribute list is its index, so Definiciones4
                        // must list definitions in the same order.
                        Palabra = reader.GetAttribute(index);
                        // Called while the reader sits on the word element, so the definitions
                        // element must come after it in the document.
                        NewDescriptions(index);
                        return;


                    }
                }
                else
                {
                    // nivel 2
                    if (reader.Name == "Palabras5")
                    {
                        if (turno == true)
                        {
                            // Level 2 draws 0–172 and then 173–346, so Palabras5 needs at least
                            // 347 attributes.
                            index = UnityEngine.Random.Range(0, 173);
                            turno = false;
                        }
                        else
                        {
                            index = UnityEngine.Random.Range(173, 347);
                            turno = true;
                        }
                        Palabra = reader.GetAttribute(index);
                        NewDescriptions(index);
                        return;


                    }
                }
			}
		}
        


    }
    /* OBJETIVO : Guarda la nueva palabra dada y se revuelven los botones
	 * y se les asigna cada letra de la palabra dada
	 * y se activan todos los botones
	*/
    void NewStyleButtons()
	{
		// Resets the five letter buttons to the names "0"–"4", so every name is a valid index into
		// Lista before the shuffle renames them.
		transform.GetChild (5).name = "0";
		transform.GetChild (6).name = "1";
		transform.GetChild (7).name = "2";
		transform.GetChild (8).name = "3";
		transform.GetChild (9).name = "4";

        // Builds a random permutation by rejection, redrawing each entry until it differs from the
        // earlier ones. New array entries start at 0, so if Lista[0] is not 0, the Lista[1] loop
        // never runs and it keeps 0. Example: Lista[0]=2 leaves Lista[1]=0, Lista[2] is redrawn
        // until 1 or 3, and Lista[3] ends as the remaining value.
        int[] Lista;
        if (NIVEL == 1)
        {
            Lista = new int[4];
            Lista[0] = UnityEngine.Random.Range(0, 4);
            while (Lista[0] == Lista[1])
            {
                Lista[1] = UnityEngine.Random.Range(0, 4);
            }
            while (Lista[0] == Lista[2] || Lista[1] == Lista[2])
            {
                Lista[2] = UnityEngine.Random.Range(0, 4);
            }
            while (Lista[0] == Lista[3] || Lista[1] == Lista[3] || Lista[2] == Lista[3])
            {
                Lista[3] = UnityEngine.Random.Range(0, 4);
            }
        }
        else
        {
            Lista = new int[5];
            Lista[0] = UnityEngine.Random.Range(0, 5);
            while (Lista[0] == Lista[1])
            {
                Lista[1] = UnityEngine.Random.Range(0, 5);
            }
            while (Lista[0] == Lista[2] || Lista[1] == Lista[2])
            {
                Lista[2] = UnityEngine.Random.Range(0, 5);
            }
            while (Lista[0] == Lista[3] || Lista[1] == Lista[3] || Lista[2] == Lista[3])
            {
                Lista[3] = UnityEngine.Random.Range(0, 5);
            }
            while (Lista[0] == Lista[4] || Lista[1] == Lista[4] || Lista[2] == Lista[4] || Lista[3] == Lista[4])
            {
                Lista[4] = UnityEngine.Random.Range(0, 5);
            }
        }
            

		// Visits every child whose name is one character long, which includes the renamed buttons.
		// Renaming during the loop cannot create duplicates because Lista is a permutation.
		foreach (Transform child in transform) {
			if (child.name.Length == 1) {
                if (NIVEL == 1)
                {
                    // Level 1 skips the button named "4", which keeps its name and old text.
                    if (child.name != "4")
                    {
                        // With Lista {2,0,3,1}, the button named "1" becomes "0" and shows
                        // Palabra[0]. Afterwards each button's name is the index of the letter it
                        // shows, and Error relies on this.
                        child.name = Lista[int.Parse(child.name)].ToString();
                        Text buttonText = child.GetChild(0).GetComponent<Text>();
                        buttonText.text = Palabra[int.Parse(child.name)].ToString();
                        child.GetComponent<CanvasRenderer>().SetAlpha(1);
                        child.GetComponent<Button>().interactable = true;
                    }
                }
                else
                {
                    child.name = Lista[int.Parse(child.name)].ToString();
                    Text buttonText = child.GetChild(0).GetComponent<Text>();
                    buttonText.text = Palabra[int.Parse(child.name)].ToString();
                    child.GetComponent<CanvasRenderer>().SetAlpha(1);
                    child.GetComponent<Button>().interactable = true;
                }

            }
		}
	}
    /// <summary>
    /// Reads forward with the shared reader from the word element. If no matching definitions
    /// element follows, DescripcionTxt and the shown text stay as they were.
    /// </summary>
    void NewDescriptions(int index)
    {
        if (txtAsset != null)
        {
            while (reader.Read())
            {
                if (NIVEL==1)
                {
                    if (reader.Name == "Definiciones4")
                    {
                        DescripcionTxt = reader.GetAttribute(index);
                        // Requires a Text component on this same object.
                        gameObject.GetComponent<Text>().text = DescripcionTxt;
                        return;
                    }
                }else
                {
                    if (reader.Name == "Definiciones5")
                    {
                        DescripcionTxt = reader.GetAttribute(index);
                        gameObject.GetComponent<Text>().text = DescripcionTxt;
                        return;
                    }
                }



            }

        }
    }
	//Pulso el botón y controla que haga lo que deba hacer
	public void PressButton(GameObject Letra)
	{
        //Vibra el dispositivo
        Vibration.Vibrate(20L);
        //Administra el color en los botones
        if (Letra.GetComponent<CanvasRenderer> ().GetAlpha () == 1) {
			//Letra disponible en el Botón
			//Añade la letra a la respuesta a darse
			ResolverLetra(Letra.GetComponentInChildren<Text> ().text);
			//Vuelve selecionado el boton para que pueda representarse feedback
			Letra.GetComponent<CanvasRenderer>().SetAlpha(0.2f);
			// A letter is available only at full alpha. Dropping it to 0.2 sends the next tap on
			// this button to the removal branch. Its tag (0–4) also picks the child hidden while
			// the letter is in use.
			transform.GetChild (int.Parse (Letra.tag)).gameObject.SetActive (false);
			//Selecciona uno de los espacios para llenarlo, le da prioridad al primero, guarda la referencia del botón
			if(letraRespuesta0 == 6)
			{
				// Fills the first empty tracker, the same first-empty rule ResolverLetra uses for
				// Respuesta, so slot N's character and letraRespuestaN refer to the same button.
				letraRespuesta0 = int.Parse(Letra.tag);
			}
			else if(letraRespuesta1 == 6)
			{
				letraRespuesta1 = int.Parse(Letra.tag);
			}
			else if(letraRespuesta2 == 6)
			{
				letraRespuesta2 = int.Parse(Letra.tag);
			}
			else if(letraRespuesta3 == 6)
			{
				letraRespuesta3 = int.Parse(Letra.tag);
			}else if(letraRespuesta4 == 6)
			{
				letraRespuesta4 = int.Parse(Letra.tag);
			}
			//valida respuesta
			if (NIVEL == 1)
			{
                // Runs after ResolverLetra has placed the letter and its slot is recorded, so the
                // last tap completes the word here.
                if (Respuesta.Length == 4)
                {
                    // Each nested test confirms a slot is no longer '0'. Only when all are filled
                    // is the word compared with Palabra.
                    if (Respuesta[0].ToString() != "0")
                    {
                        if (Respuesta[1].ToString() != "0")
                        {
                            if (Respuesta[2].ToString() != "0")
                            {
                                if (Respuesta[3].ToString() != "0")
                                {
                                    //si es diferente a la respuesta
                                    if (Respuesta != Palabra)
                                    {
                                        // A wrong answer keeps the same word: ErrorTimer calls
                                        // Error after 0.3 seconds.
                                        ErrorAudio.Play();
                                        StartCoroutine("ErrorTimer");
                                        return;
                                    }
                                    //si es igual a la respuesta
                                    if (Respuesta == Palabra)
                                    {
                                        respuestaInstance.GetComponent<AudioSource>().Play();
                                        // The timer is paused and given extra time before
                                        // CorrectaTimer calls Correcta after 0.5 seconds, which
                                        // unpauses it.
                                        tiempo.GetComponent<ProgressiveTime>().Pausa = true;
                                        tiempo.GetComponent<ProgressiveTime>().SumarTiempo();
                                        StartCoroutine("CorrectaTimer");
                                        Alerta("BIEN");
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
			}
			// The level 2 check mirrors level 1 with a fifth slot.
			if (NIVEL == 2)
			{
                if (Respuesta.Length == 5)
                {
                    if (Respuesta[0].ToString() != "0")
                    {
                        if (Respuesta[1].ToString() != "0")
                        {
                            if (Respuesta[2].ToString() != "0")
                            {
                                if (Respuesta[3].ToString() != "0")
                                {
                                    if (Respuesta[4].ToString() != "0")
                                    {
                                        //si es diferente a la respuesta
                                        if (Respuesta != Palabra)
                                        {
                                            // On level 2 the error sound comes from the parent's
                                            // AudioSource, not ErrorAudio.
                                            transform.parent.GetComponent<AudioSource>().Play();
                                            StartCoroutine("ErrorTimer");
                                            return;
                                        }
                                        //si es igual a la respuesta
                                        if (Respuesta == Palabra)
                                        {
                                            respuestaInstance.GetComponent<AudioSource>().Play();
                                            tiempo.GetComponent<ProgressiveTime>().Pausa = true;
                                            tiempo.GetComponent<ProgressiveTime>().SumarTiempo();
                                            StartCoroutine("CorrectaTimer");
                                            Alerta("BIEN");
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
			}


		} else {
			//La letra fue borrada por ende, botará la letra de la posición que la contiene

			//revisa sus posiciones
			if(int.Parse(Letra.tag) == letraRespuesta0)
			{
				// Remove and then Insert put '0' back at index 0, e.g. "CASA" → "ASA" → "0ASA". A
				// used button is dimmed and cannot be placed again until returned, so its tag
				// matches at most one slot.
				Respuesta = Respuesta.Remove (0, 1);
				Respuesta = Respuesta.Insert (0, "0");
				respuestaInstance.transform.GetChild (0).GetComponent<Button> ().interactable = false;
				respuestaInstance.transform.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (0);
				Letra.GetComponent<Button> ().interactable = true;
				Letra.GetComponent<CanvasRenderer> ().SetAlpha (1);
				letraRespuesta0 = 6;

			}
			// Same clearing for slot 1; the remaining blocks handle slots 2–4.
			if(int.Parse(Letra.tag) == letraRespuesta1)
			{
				Respuesta = Respuesta.Remove (1, 1);
				Respuesta = Respuesta.Insert (1, "0");
				respuestaInstance.transform.GetChild (1).GetComponent<Button> ().interactable = false;
				respuestaInstance.transform.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (0);
				Letra.GetComponent<Button> ().interactable = true;
				Letra.GetComponent<CanvasRenderer> ().SetAlpha (1);
				letraRespuesta1 = 6;

			}
			if(int.Parse(Letra.tag) == letraRespuesta2)
			{
				Respuesta = Respuesta.Remove (2, 1);
				Respuesta = Respuesta.Insert (2, "0");
				respuestaInstance.transform.GetChild (2).GetComponent<Button> ().interactable = false;
				respuestaInstance.transform.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (0);
				Letra.GetComponent<Button> ().interactable = true;
				Letra.GetComponent<CanvasRenderer> ().SetAlpha (1);
				letraRespuesta2 = 6;

			}
			if(int.Parse(Letra.tag) == letraRespuesta3)
			{
				Respuesta = Respuesta.Remove (3, 1);
				Respuesta = Respuesta.Insert (3, "0");
				respuestaInstance.transform.GetChild (3).GetComponent<Button> ().interactable = false;
				respuestaInstance.transform.GetChild (3).GetComponent<CanvasRenderer> ().SetAlpha (0);
				Letra.GetComponent<Button> ().interactable = true;
				Letra.GetComponent<CanvasRenderer> ().SetAlpha (1);
				letraRespuesta3 = 6;

			}
			if(int.Parse(Letra.tag) == letraRespuesta4)
			{
				Respuesta = Respuesta.Remove (4, 1);
				Respuesta = Respuesta.Insert (4, "0");
				respuestaInstance.transform.GetChild (4).GetComponent<Button> ().interactable = false;
				respuestaInstance.transform.GetChild (4).GetComponent<CanvasRenderer> ().SetAlpha (0);
				Letra.GetComponent<Button> ().interactable = true;
				Letra.GetComponent<CanvasRenderer> ().SetAlpha (1);
				letraRespuesta4 = 6;

			}

			//audio de destello
			gameObject.GetComponent<AudioSource>().Play();
			// After the sound, the child hidden at placement time is shown again on the next line,
			// using the same tag index.
			LargoRespuesta--;
			//activa la letra
			transform.GetChild (int.Parse (Letra.tag)).gameObject.SetActive (true);


		}


    }
	//Revisa el momento en que cabe una letra en la respuesta
    void ResolverLetra(string Letra)
    {
        // Writes Letra into the first '0' slot. Insert at i+1 then Remove at i replaces character
        // i, e.g. "A000" with "S" → "AS000" → "AS00". The matching answer slot then shows the
        // letter and becomes tappable for QuitarLetra.
        if (Respuesta[0].ToString() == "0") 
        {
            Respuesta = Respuesta.Insert(1, Letra);
            Respuesta = Respuesta.Remove(0, 1);
            respuestaInstance.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Letra;
            respuestaInstance.transform.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(1);
            respuestaInstance.transform.GetChild(0).GetComponent<Button>().interactable = true;
            return;
        }
        else if (Respuesta[1].ToString() == "0")
        {
            Respuesta = Respuesta.Insert(2, Letra);
            Respuesta = Respuesta.Remove(1, 1);
            respuestaInstance.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Letra;
            respuestaInstance.transform.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(1);
            respuestaInstance.transform.GetChild(1).GetComponent<Button>().interactable = true;
            return;
        }
        else if (Respuesta[2].ToString() == "0")
        {
            Respuesta = Respuesta.Insert(3, Letra);
            Respuesta = Respuesta.Remove(2, 1);
            respuestaInstance.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Letra;
            respuestaInstance.transform.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(1);
            respuestaInstance.transform.GetChild(2).GetComponent<Button>().interactable = true;
            return;
        }else if (Respuesta[3].ToString() == "0")
        {
            Respuesta = Respuesta.Insert(4, Letra);
            Respuesta = Respuesta.Remove(3, 1);
            respuestaInstance.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Letra;
            respuestaInstance.transform.GetChild(3).GetComponent<CanvasRenderer>().SetAlpha(1);
            respuestaInstance.transform.GetChild(3).GetComponent<Button>().interactable = true;
            return;
        }else if (Respuesta[4].ToString() == "0")
        {
            Respuesta = Respuesta.Insert(5, Letra);
            Respuesta = Respuesta.Remove(4, 1);
            respuestaInstance.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = Letra;
            respuestaInstance.transform.GetChild(4).GetComponent<CanvasRenderer>().SetAlpha(1);
            respuestaInstance.transform.GetChild(4).GetComponent<Button>().interactable = true;
            return;
        }

    }

	//Quita la letra pulsada en la respuesta
    public void QuitarLetra(int id)
    {
		// id is the answer slot that was tapped. That slot must hold a tag (0–4), since the tag
		// plus 5 picks the letter button to re-enable and the tag alone picks the child to show
		// again.
		switch (id) {
		case 0:
			Respuesta = Respuesta.Remove(0, 1); // Borra el caracter en la posición 0
			Respuesta = Respuesta.Insert (0, "0");
			respuestaInstance.transform.GetChild (0).GetComponent<Button> ().interactable = false;
			respuestaInstance.transform.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (0);
			// Tag 2, for example, re-enables child 7, the button at position 2.
			transform.GetChild (letraRespuesta0 + 5).GetComponent<Button> ().interactable = true;
			transform.GetChild (letraRespuesta0 + 5).GetComponent<CanvasRenderer> ().SetAlpha (1);
			transform.GetChild (letraRespuesta0).gameObject.SetActive (true);
			letraRespuesta0 = 6;
			break;
		case 1:
			Respuesta = Respuesta.Remove(1, 1);
			Respuesta = Respuesta.Insert (1, "0");
			respuestaInstance.transform.GetChild (1).GetComponent<Button> ().interactable = false;
			respuestaInstance.transform.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (0);
			transform.GetChild (letraRespuesta1 + 5).GetComponent<Button> ().interactable = true;
			transform.GetChild (letraRespuesta1 + 5).GetComponent<CanvasRenderer> ().SetAlpha (1);
			transform.GetChild (letraRespuesta1).gameObject.SetActive (true);
			letraRespuesta1 = 6;
			break;
		case 2:
			Respuesta = Respuesta.Remove(2, 1);
			Respuesta = Respuesta.Insert (2, "0");
			respuestaInstance.transform.GetChild (2).GetComponent<Button> ().interactable = false;
			respuestaInstance.transform.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (0);
			transform.GetChild (letraRespuesta2 + 5).GetComponent<Button> ().interactable = true;
			transform.GetChild (letraRespuesta2 + 5).GetComponent<CanvasRenderer> ().SetAlpha (1);
			transform.GetChild (letraRespuesta2).gameObject.SetActive (true);
			letraRespuesta2 = 6;
			break;
		case 3:
			Respuesta = Respuesta.Remove(3, 1);
			Respuesta = Respuesta.Insert (3, "0");
			respuestaInstance.transform.GetChild (3).GetComponent<Button> ().interactable = false;
			respuestaInstance.transform.GetChild (3).GetComponent<CanvasRenderer> ().SetAlpha (0);
			transform.GetChild (letraRespuesta3 + 5).GetComponent<Button> ().interactable = true;
			transform.GetChild (letraRespuesta3 + 5).GetComponent<CanvasRenderer> ().SetAlpha (1);
			transform.GetChild (letraRespuesta3).gameObject.SetActive (true);
			letraRespuesta3 = 6;
			break;
		case 4:
			Respuesta = Respuesta.Remove(4, 1);
			Respuesta = Respuesta.Insert (4, "0");
			respuestaInstance.transform.GetChild (4).GetComponent<Button> ().interactable = false;
			respuestaInstance.transform.GetChild (4).GetComponent<CanvasRenderer> ().SetAlpha (0);
			transform.GetChild (letraRespuesta4 + 5).GetComponent<Button> ().interactable = true;
			transform.GetChild (letraRespuesta4 + 5).GetComponent<CanvasRenderer> ().SetAlpha (1);
			transform.GetChild (letraRespuesta4).gameObject.SetActive (true);
			letraRespuesta4 = 6;
			break;

		}

		// Unlike PressButton's removal branch, this path restores the letter button from the slot
		// side, so both ways of undoing a letter end in the same state.
		LargoRespuesta--;
		gameObject.GetComponent<AudioSource>().Play();

    }

    //Modifica los puntos
    void ModificarPuntos(int puntosasumar)
    {
        // Level 2 doubles every gain: a score of 3 plus 1 becomes 5.
        if (NIVEL == 1)
        {
            puntos = puntos + puntosasumar; //suma el parámetro a los puntos
        }
        else
        {
            puntos = puntos + (puntosasumar * 2); //suma el parámetro a los puntos
        }
        // Runs after the addition, so 0 ends at 0 on both levels.
        if (puntosasumar == 0) // Si viene cero siempre reinicia
            puntos = 0;

        // Pads to two digits: 7 shows "07", 12 shows "12".
        if (puntos < 10) { //Para que el primero aparezca 01 03 01 Etc.
			rachaText.GetComponent<Text>().text = "0" + puntos.ToString(); // asigna el txt al game object
        } else {
			rachaText.GetComponent<Text>().text = puntos.ToString(); // asigna el txt al game object
        }

    }
    // fin del juego por pulsar una letra errónea
    public void EndGame()
    {
        //Se inicializan en cero para reiniciar la siguiente partida
        puntos = 0;
		// Always shows "00", since puntos was just set to 0.
		rachaText.GetComponent<Text>().text = "0" + puntos.ToString(); // asigna el txt al game object
		//Re-habilita para la próxima partida
		foreach (Transform child in transform) {
			if (child.name.Length == 1) {
				child.GetComponent<CanvasRenderer> ().SetAlpha (1);
				child.GetComponent<Button> ().interactable = true;
				// Shrinks the third child of each letter button to 0.57, the same scale Error
				// applies.
				child.GetChild (2).gameObject.transform.localScale = new Vector3(.57f,.57f);
			}
		}
    }

    // fin del juego por tiempo
    public void EndTime()
	{
		//Muestra la respuesta correspondiente
		respuestaInstance.transform.GetChild (0).GetChild(0).GetComponent<Text>().text = Palabra[0].ToString();
		// Slots 0–3 are written unconditionally, so Palabra must have at least four characters.
		respuestaInstance.transform.GetChild (1).GetChild(0).GetComponent<Text>().text = Palabra[1].ToString();
		respuestaInstance.transform.GetChild (2).GetChild(0).GetComponent<Text>().text = Palabra[2].ToString();
		respuestaInstance.transform.GetChild (3).GetChild(0).GetComponent<Text>().text = Palabra[3].ToString();

        // The fifth slot is written only for a five-letter word.
        if (Palabra.Length > 4)
        {
            respuestaInstance.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = Palabra[4].ToString();

        }
        //Se re-habilitan y seleccionan para desactivarlo
        foreach (Transform child in respuestaInstance.transform) {
			// Slots are made visible but not interactable, so the revealed word cannot be taken
			// apart with QuitarLetra.
			child.GetComponent<CanvasRenderer>().SetAlpha(1);
			child.GetComponent<Button>().interactable = false;
		}
	}

	// Borra los caracteres en la respuesta
	void BorrarRespuesta()
	{
		// Hides every answer slot and makes it untappable, matching the all-'0' Respuesta the
		// callers set.
		foreach (Transform child in respuestaInstance.transform) {
			child.GetComponent<CanvasRenderer> ().SetAlpha (0);
			child.GetComponent<Button> ().interactable = false;
		}
        // Brings back children 0–3 that PressButton hid. Child 4 is only restored on level 2; on
        // level 1 NewPartida keeps it inactive.
        transform.GetChild (0).gameObject.SetActive(true);
        transform.GetChild (1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(true);
        if (NIVEL!=1)
        {
            transform.GetChild(4).gameObject.SetActive(true);
        }
	}

	//Quita los textos de los elementos cuando el juego inicia
	public void QuitarHudPlay(GameObject initialElements)
	{
		// Hides the element by alpha only; it stays active in the hierarchy.
		initialElements.GetComponent<CanvasRenderer>().SetAlpha(0);
	}

	//Cuando la palabra es correcta
	public void Correcta()
	{
		//Reinicia las respuestas
        if (NIVEL == 1)
        {
            // Resets the answer to empty before the new word is drawn; same as NewPartida, except
            // that points are kept.
            Respuesta = "0000";
        }
        else
        {
            Respuesta = "00000";
        }
        LargoRespuesta = 1;
		letraRespuesta0 = 6;
		letraRespuesta1 = 6;
		letraRespuesta2 = 6;
		letraRespuesta3 = 6;
		letraRespuesta4 = 6;

		// Adds 1 point on level 1 and 2 on level 2.
		ModificarPuntos (1); // no reinicia
		// Same order as NewPartida: the word first, then the buttons that read it. No extra time
		// is added here.
		NewCombinacion (); // Asigna nueva palabra
		NewStyleButtons (); // Refresca la zona de botones
		BorrarRespuesta (); // Borra las respuestas

		alerta.gameObject.SetActive (false);
		tiempo.gameObject.SetActive (true);
		tiempo.GetComponent<ProgressiveTime> ().Pausa = false; //reinicia la pausa
	}

	/// <summary>
	/// Keeps the same word, button order and score, and only empties the answer and makes the
	/// letters usable again.
	/// </summary>
	public void Error()
	{
		//Reinicia las respuestas
        if (NIVEL == 1)
        {
            Respuesta = "0000";
        }
        else
        {
            Respuesta = "00000";
        }
        LargoRespuesta = 1;
		letraRespuesta0 = 6;
		letraRespuesta1 = 6;
		letraRespuesta2 = 6;
		letraRespuesta3 = 6;
		letraRespuesta4 = 6;

        //Muestra la respuesta correspondiente
        foreach (Transform child in transform) {
			// Single-character names pick out the letter buttons, as in NewStyleButtons.
			if (child.name.Length == 1) {
                if (NIVEL == 1)
                {
                    if (child.name != "4")
                    {
                        Text buttonText = child.GetChild(0).GetComponent<Text>();
                        // Because each button's name is the index of the letter it already shows,
                        // this rewrites the same letter. Alpha 1 and interactable undo the dimming
                        // from PressButton.
                        buttonText.text = Palabra[int.Parse(child.name)].ToString();
                        child.GetComponent<CanvasRenderer>().SetAlpha(1);
                        child.GetComponent<Button>().interactable = true;
                        //Achica para el feedback visual
                        child.GetChild(2).gameObject.transform.localScale = new Vector3(.57f, .57f);
                    }
                }
                else
                {
                    Text buttonText = child.GetChild(0).GetComponent<Text>();
                    buttonText.text = Palabra[int.Parse(child.name)].ToString();
                    child.GetComponent<CanvasRenderer>().SetAlpha(1);
                    child.GetComponent<Button>().interactable = true;
                    //Achica para el feedback visual
                    child.GetChild(2).gameObject.transform.localScale = new Vector3(.57f, .57f);
                }

            }
		}
        //Borra la zona de respuesta
        BorrarRespuesta ();

		//Quita la alerta
		alerta.gameObject.SetActive (false);
	}

	// Muestra la alerta correspondiente
	public void Alerta(string Mensaje)
	{
		// Hides the timer while the alert is up; Correcta turns it back on.
		tiempo.gameObject.SetActive (false);
		alerta.GetComponent<Text> ().text = "¡" + Mensaje + "!";
		// Only "TIEMPO" ends the game through QuitarAlerta, in red. "BIEN" from PressButton only
		// turns the text green.
		if (Mensaje == "TIEMPO") {
			alerta.GetComponent<Text>().color = new Color(0.88f, 0.13f, 0.16f);
			StartCoroutine ("QuitarAlerta");
		} else {
			alerta.GetComponent<Text>().color = new Color(0.42f, 0.78f, 0.16f);
		}

		alerta.gameObject.SetActive (true);
	}

    /// <summary>
    /// Disables every letter button; EndGame, Error and NewStyleButtons make them interactable
    /// again.
    /// </summary>
    public void DesactivarBotones()
    {
        foreach (Transform child in transform)
        {
            if (child.name.Length == 1)
            {
                child.GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Started with StartCoroutine("CorrectaTimer") by name, so renaming this method breaks the
    /// call without a compile error. The same holds for ErrorTimer and QuitarAlerta.
    /// </summary>
    IEnumerator CorrectaTimer()
	{
		yield return new WaitForSeconds (0.5f);
		Correcta ();
	}
	IEnumerator ErrorTimer()
	{
		yield return new WaitForSeconds (.3f);
		Error ();
	}

	//Muestra el costo de oportunidad y finaliza el juego
	IEnumerator QuitarAlerta()
	{
        
        // PlayerPrefs.GetInt returns 0 when "PuntosMaximos" has never been saved.
        int puntosTemp = PlayerPrefs.GetInt("PuntosMaximos");
        // After this, puntosTemp holds the higher of the stored best and this game's score.
        if (puntos>puntosTemp)
        {
            PlayerPrefs.SetInt("PuntosMaximos", puntos);
            puntosTemp = puntos;


        }

        if (NIVEL==1)
        {
            // Reports to a separate leaderboard per level; the success result is ignored.
            Social.Active.ReportScore(puntos, "LEADERBOARD_ID_NIVEL1", (bool success) => {
            });
        }
        else
        {
            Social.Active.ReportScore(puntos, "LEADERBOARD_ID_NIVEL2", (bool success) => {
            });
        }
 

        // The score is saved and reported before this one-second wait, so it is stored even if the
        // wait never finishes.
        yield return new WaitForSeconds (1f);
		alerta.gameObject.SetActive(false);
		pudiste.gameObject.SetActive(true);
        // Deactivating this object stops its coroutines at their next yield. The lines below still
        // run because none follows, but a yield added after here would stop the rest.
        this.gameObject.SetActive(false);
        final.SetActive(true);
        // Shows the best score, not this game's: a stored 12 with a game of 7 shows "12", and a
        // best of 5 shows "05".
        if (puntosTemp>9)
        {
            // GameObject.Find only returns active objects, so RachaTextFinal must be active by
            // now; final is switched on just before.
            GameObject.Find("RachaTextFinal").GetComponent<Text>().text = puntosTemp.ToString();
        }else
        {
            GameObject.Find("RachaTextFinal").GetComponent<Text>().text = "0" + puntosTemp.ToString();
        }

        Linea1.SetActive(true);
        Linea2.SetActive(true);
        Linea3.SetActive(false);
        Linea4.SetActive(true);
        Linea5.SetActive(true);
        Linea6.SetActive(false);
   

        salir.ShowInterstitial();
    }

}
