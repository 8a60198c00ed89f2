/*
 * Builds the game's scene in code, in the child order that Boton, Pantalla and the tests reach by
 * index. It passes each console tap to GameScript only when its target is shown and interactable,
 * and it renders what is visible as text. The constructor clears the engine first, so only the
 * newest board is live. Program and the tests then call Nivel, Jugar, Letra or Quitar, run
 * Engine.Frame and read Pantalla. The board object holds the clue Text, its children 0–4 are named
 * Par and its children 5–9 are the letter buttons.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one board: builds the scene in code, delivers the taps and shows the
/// screen as text. A tap on a button that is inactive or not interactable does nothing.
/// </summary>
public class Tablero
{
    public readonly GameScript juego;
    public readonly ProgressiveTime reloj;
    readonly GameObject inicio;

    public Tablero()
    {
        Engine.Clear(); // una escena nueva reemplaza a la anterior
        GameObject lienzo = Crear("Lienzo", null);
        AudioSource errorAudio = lienzo.AddComponent<AudioSource>();
        inicio = Crear("Inicio", lienzo);
        inicio.AddComponent<CanvasRenderer>();

        GameObject tablero = Crear("Tablero", lienzo);
        tablero.AddComponent<Text>();
        tablero.AddComponent<AudioSource>();
        // The five Par objects must come first: Boton(i) counts on letter button i being child 5 +
        // i of the board.
        for (int i = 0; i < 5; i++)
            Crear("Par" + i, tablero);
        for (int i = 0; i < 5; i++)
        {
            GameObject boton = CrearBoton(i.ToString(), tablero);
            // Each letter button carries its index as its tag, so tags run "0" to "4".
            boton.tag = i.ToString();
            // CrearBoton already made child 0, the Texto, so Fondo is child 1 and Destello is
            // child 2, which the tests read by index.
            Crear("Fondo", boton);
            Crear("Destello", boton);
        }
        GameObject respuesta = Crear("Respuesta", lienzo);
        respuesta.AddComponent<AudioSource>();
        for (int i = 0; i < 5; i++)
            CrearBoton("Casilla" + i, respuesta);

        juego = tablero.AddComponent<GameScript>();
        juego.respuestaInstance = respuesta;
        // Child 9 is the fifth letter button (5 + 4); the tests expect it to be active only when
        // the word has five letters.
        juego.Nivel2Boton = tablero.transform.GetChild(9).gameObject;
        juego.Nivel2Respuesta = respuesta.transform.GetChild(4).gameObject;
        juego.ErrorAudio = errorAudio;
        juego.rachaText = Crear("Racha", lienzo).AddComponent<Text>();
        juego.tiempo = Crear("Tiempo", lienzo);
        juego.tiempo.AddComponent<Text>();
        // The clock sits on the same object as the Tiempo Text, because ProgressiveTime writes to
        // its own object's Text.
        reloj = juego.tiempo.AddComponent<ProgressiveTime>();
        reloj.juego = juego;
        juego.alerta = Crear("Alerta", lienzo);
        juego.alerta.AddComponent<Text>();
        juego.pudiste = Crear("Pudiste", lienzo);
        juego.pudiste.AddComponent<Text>().text = "Pudiste formar:";
        juego.final = Crear("Final", lienzo);
        Crear("RachaTextFinal", juego.final).AddComponent<Text>();
        juego.Linea1 = Crear("Linea1", juego.final);
        juego.Linea2 = Crear("Linea2", juego.final);
        juego.Linea3 = Crear("Linea3", juego.final);
        juego.Linea4 = Crear("Linea4", juego.final);
        juego.Linea5 = Crear("Linea5", juego.final);
        juego.Linea6 = Crear("Linea6", juego.final);
        juego.salir = Crear("Salir", lienzo).AddComponent<Salir>();
        juego.sliderNivel = Crear("Nivel", lienzo).AddComponent<Slider>();
        juego.BotonSi = Crear("BotonSi", lienzo).AddComponent<Button>();
        // While tiempo is inactive the engine never runs the clock's Update, so no time is counted
        // before play starts.
        foreach (GameObject oculto in new[] { juego.tiempo, juego.alerta, juego.pudiste, juego.final })
            oculto.SetActive(false);
    }

    static GameObject Crear(string nombre, GameObject padre)
    {
        GameObject objeto = new GameObject(nombre);
        // A null padre makes the object a root of the scene.
        objeto.transform.SetParent(padre?.transform);
        return objeto;
    }

    // Botón con su texto en el hijo 0
    static GameObject CrearBoton(string nombre, GameObject padre)
    {
        GameObject boton = Crear(nombre, padre);
        boton.AddComponent<Button>();
        boton.AddComponent<CanvasRenderer>();
        Crear("Texto", boton).AddComponent<Text>();
        return boton;
    }

    // Botón de la letra I, hijo 5 + I del tablero
    public Transform Boton(int i) => juego.transform.GetChild(5 + i);

    /// <summary>
    /// The start screen counts as shown only while the alpha of inicio is exactly 1.
    /// </summary>
    bool EnInicio => inicio.GetComponent<CanvasRenderer>().GetAlpha() == 1;

    static bool Activo(Transform boton) => boton.gameObject.activeInHierarchy && boton.GetComponent<Button>().interactable;

    /// <summary>
    /// The slider holds the level counted from 0, so Pantalla shows a value of 0 as "Nivel 1".
    /// </summary>
    public void Nivel(float valor) => juego.sliderNivel.value = valor;

    // Botón de jugar; tras una partida terminada es el de volver a jugar
    public void Jugar()
    {
        if (juego.final.activeSelf)
        {
            // The game object is reactivated before EndGame and NewPartida run, because the engine
            // runs Update only for active objects and drops the coroutines of inactive ones.
            juego.final.SetActive(false);
            juego.gameObject.SetActive(true);
            juego.EndGame();
        }
        else if (EnInicio)
            juego.QuitarHudPlay(inicio);
        else
            return; // el botón no está en pantalla
        juego.NewPartida();
    }

    public void Letra(int i)
    {
        // An index past the last child throws; Program prints the message and keeps going.
        if (Activo(Boton(i)))
            juego.PressButton(Boton(i).gameObject);
    }

    public void Quitar(int i)
    {
        // The answer slots are the children 0–4 of respuestaInstance.
        if (Activo(juego.respuestaInstance.transform.GetChild(i)))
            juego.QuitarLetra(i);
    }

    // Lo que muestra la pantalla, sin el reloj
    public string Pantalla()
    {
        StringBuilder pantalla = new StringBuilder();
        if (EnInicio)
            return $"Nivel {juego.sliderNivel.value + 1} ('nivel 0' o 'nivel 1'). Escribe 'jugar'.";
        if (juego.gameObject.activeInHierarchy)
        {
            pantalla.AppendLine("Pista: " + juego.GetComponent<Text>().text);
            pantalla.Append("Letras:");
            for (int i = 0; i < 5; i++)
            {
                Transform boton = Boton(i);
                string letra = boton.GetChild(0).GetComponent<Text>().text;
                if (boton.gameObject.activeSelf)
                    pantalla.Append(boton.GetComponent<CanvasRenderer>().GetAlpha() == 1 ? $"  {i}:{letra}" : $"  {i}:({letra})");
            }
            pantalla.AppendLine();
        }
        if (juego.pudiste.activeSelf)
            pantalla.AppendLine(juego.pudiste.GetComponent<Text>().text);
        pantalla.Append("Respuesta:");
        foreach (Transform casilla in juego.respuestaInstance.transform)
            if (casilla.gameObject.activeSelf)
                pantalla.Append(casilla.GetComponent<CanvasRenderer>().GetAlpha() == 0 ? " _" : " " + casilla.GetChild(0).GetComponent<Text>().text);
        pantalla.AppendLine();
        pantalla.Append("Racha: " + juego.rachaText.text);
        if (juego.alerta.activeSelf)
            pantalla.Append("\n" + juego.alerta.GetComponent<Text>().text);
        if (juego.final.activeSelf)
            pantalla.Append("\nFIN. Mejor racha: " + GameObject.Find("RachaTextFinal").GetComponent<Text>().text + ". Escribe 'jugar' para volver a jugar.");
        return pantalla.ToString();
    }
}
