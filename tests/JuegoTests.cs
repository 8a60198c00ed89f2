/*
 * Checks the word list in repo.xml and then plays through Tablero, moving the engine clock forward
 * with Avanzar. The helpers read the XML attributes by position, tap buttons by the letter they
 * show, and render the answer slots the same way Pantalla does. The scene, PlayerPrefs and the
 * plug-in counters are static and outlive each test. For that reason the tests take a baseline of
 * each counter before they act and compare the difference.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JuegoTests
{
    /// <summary>
    /// This is the same Resources folder beside the binary that Resources.Load searches.
    /// </summary>
    static readonly string repo = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "repo.xml"));

    // The words or the clues of an element of repo.xml, read by position as the game reads them.
    static string[] Atributos(string elemento)
    {
        XmlTextReader reader = new XmlTextReader(new StringReader(repo));
        while (reader.Name != elemento)
            reader.Read();
        // Attributes come back in document order, so index k of PalabrasN and index k of
        // DefinicionesN belong together.
        return Enumerable.Range(0, reader.AttributeCount).Select(reader.GetAttribute).ToArray();
    }

    static string Pista(string palabra)
    {
        int n = palabra.Length;
        // A word of length n is found in PalabrasN, and its clue is taken from DefinicionesN at
        // that same index.
        return Atributos("Definiciones" + n)[Array.IndexOf(Atributos("Palabras" + n), palabra)];
    }

    static void Avanzar(float segundos)
    {
        // At least segundos of engine time passes in frames of 0.1 s, so a timer fires in the
        // first frame past its deadline.
        for (float t = 0; t < segundos; t += 0.1f)
            Engine.Frame(0.1f);
    }

    static Tablero Empezar(int nivel)
    {
        Tablero tablero = new Tablero();
        tablero.Nivel(nivel);
        tablero.Jugar();
        return tablero;
    }

    static string Letra(Transform boton) => boton.GetChild(0).GetComponent<Text>().text;

    static float Alfa(Transform objeto) => objeto.GetComponent<CanvasRenderer>().GetAlpha();

    // Taps the free buttons that show the letters of palabra, in its order.
    static void Formar(Tablero tablero, string palabra)
    {
        // Each letter uses the first free button that shows it. A tapped button drops below alpha
        // 1, so a repeated letter goes to another button. First throws if no button matches.
        foreach (char letra in palabra)
            tablero.Letra(Enumerable.Range(0, 5).First(i => tablero.Boton(i).gameObject.activeSelf
                && Alfa(tablero.Boton(i)) == 1 && Letra(tablero.Boton(i)) == letra.ToString()));
    }

    static string Respuesta(Tablero tablero) =>
        string.Concat(tablero.juego.respuestaInstance.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf)
            .Select(c => Alfa(c) == 0 ? "_" : Letra(c)));

    [Theory]
    [InlineData("Palabras4", "Definiciones4", 223, 4)]
    [InlineData("Palabras5", "Definiciones5", 347, 5)]
    public void LaListaTieneUnaPistaPorPalabraDelLargoDelNivel(string palabras, string definiciones, int cuantas, int largo)
    {
        // Level 0 reads 223 four-letter words and level 1 reads 347 five-letter words. The words
        // must be unique, in capitals including Ñ, and each must have a clue that is not empty.
        Assert.Equal(cuantas, Atributos(palabras).Length);
        Assert.All(Atributos(palabras), p => Assert.Matches("^[A-ZÑ]{" + largo + "}$", p));
        Assert.Equal(cuantas, Atributos(palabras).Distinct().Count());
        Assert.Equal(cuantas, Atributos(definiciones).Count(d => d != ""));
    }

    [Theory]
    [InlineData(0, 4, -140)]
    [InlineData(1, 5, -215)]
    public void CadaNivelEmpiezaConUnaPalabraDeSuLargo(int nivel, int largo, float x)
    {
        Tablero tablero = Empezar(nivel);
        GameScript juego = tablero.juego;

        Assert.Equal(largo, juego.Palabra.Length);
        Assert.Equal(Pista(juego.Palabra), juego.GetComponent<Text>().text);
        // The letter buttons must hold exactly the letters of the word, in any order.
        Assert.Equal(juego.Palabra.OrderBy(c => c), Enumerable.Range(0, largo).Select(i => Letra(tablero.Boton(i))[0]).OrderBy(c => c));
        Assert.Equal(largo == 5, juego.Nivel2Boton.activeSelf);
        Assert.Equal(new string('_', largo), Respuesta(tablero));
        Assert.Equal(x, juego.transform.GetChild(0).localPosition.x);
        Assert.Equal("00", juego.rachaText.text);
        Assert.Equal(20f, tablero.reloj.timeLeft);
        Assert.Equal("Nivel: " + nivel, GoogleAnalytics.instance.lastScreen);
    }

    [Fact]
    public void UnToqueLlevaLaLetraALaPrimeraCasillaLibre()
    {
        Tablero tablero = Empezar(0);
        int vibraciones = Vibration.times;

        tablero.Letra(2);
        tablero.Letra(0);

        Assert.Equal(Letra(tablero.Boton(2)) + Letra(tablero.Boton(0)) + "__", Respuesta(tablero));
        // A tapped button stays active at alpha 0.2, and its Par object, child 2 of the board for
        // button 2, is hidden.
        Assert.Equal(0.2f, Alfa(tablero.Boton(2)));
        Assert.False(tablero.juego.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal(vibraciones + 2, Vibration.times);
    }

    [Fact]
    public void UnaLetraVuelvePorSuBotonOPorSuCasillaYUnaCasillaVaciaNoHaceNada()
    {
        Tablero tablero = Empezar(0);
        tablero.Letra(0);
        tablero.Letra(1);

        tablero.Letra(0);
        Assert.Equal("_" + Letra(tablero.Boton(1)) + "__", Respuesta(tablero));
        Assert.Equal(1, Alfa(tablero.Boton(0)));

        tablero.Quitar(1);
        tablero.Quitar(2);
        Assert.Equal("____", Respuesta(tablero));
        // GameScript writes each empty slot as '0' in Respuesta.
        Assert.Equal("0000", tablero.juego.Respuesta);
        Assert.True(Enumerable.Range(0, 4).All(i => Alfa(tablero.Boton(i)) == 1 && tablero.juego.transform.GetChild(i).gameObject.activeSelf));
    }

    [Theory]
    [InlineData(0, "01")]
    [InlineData(1, "02")]
    public void LaPalabraCorrectaSumaTiempoYRachaYTraeOtra(int nivel, string racha)
    {
        Tablero tablero = Empezar(nivel);
        string palabra = tablero.juego.Palabra;

        Formar(tablero, palabra);
        Assert.Equal("¡BIEN!", tablero.juego.alerta.GetComponent<Text>().text);
        // The clock starts at 20 and a correct word adds 3 through SumarTiempo, which gives 23.
        Assert.Equal(23f, tablero.reloj.timeLeft);

        // The streak must still read "00" after 0.4 s and must have changed by 0.6 s.
        Avanzar(0.4f);
        Assert.Equal("00", tablero.juego.rachaText.text);
        Avanzar(0.2f);
        Assert.Equal(racha, tablero.juego.rachaText.text);
        Assert.False(tablero.juego.alerta.activeSelf);
        Assert.Equal(Pista(tablero.juego.Palabra), tablero.juego.GetComponent<Text>().text);
        Assert.Equal(new string('_', palabra.Length), Respuesta(tablero));
    }

    [Fact]
    public void LaPalabraErroneaSuenaYDevuelveLasLetras()
    {
        Tablero tablero = Empezar(0);
        string palabra = tablero.juego.Palabra;
        int sonidos = tablero.juego.ErrorAudio.timesPlayed;

        // The first letter is moved to the end, which gives a wrong order of the same letters.
        Formar(tablero, palabra.Substring(1) + palabra[0]);
        Assert.Equal(sonidos + 1, tablero.juego.ErrorAudio.timesPlayed);

        Avanzar(0.4f);
        Assert.Equal("____", Respuesta(tablero));
        Assert.True(Enumerable.Range(0, 4).All(i => Alfa(tablero.Boton(i)) == 1));
        Assert.Equal(palabra, tablero.juego.Palabra);
        Assert.Equal("00", tablero.juego.rachaText.text);
    }

    [Fact]
    public void SinTiempoMuestraLaRespuestaGuardaLaRachaYTermina()
    {
        Tablero tablero = Empezar(0);
        // The earlier word gives a streak of 1, so the stored best is at least 1; earlier tests
        // may have stored more.
        int mejor = Math.Max(PlayerPrefs.GetInt("PuntosMaximos"), 1);
        int anuncios = AdService.interstitialsShown;
        Formar(tablero, tablero.juego.Palabra);
        Avanzar(0.6f);

        // Running past the time that is left lets the clock reach 0 and end the game.
        Avanzar(tablero.reloj.timeLeft + 0.2f);
        Assert.Equal("¡TIEMPO!", tablero.juego.alerta.GetComponent<Text>().text);
        Assert.Equal(tablero.juego.Palabra, Respuesta(tablero));
        Assert.False(tablero.Boton(0).GetComponent<Button>().interactable);
        Assert.Equal(mejor, PlayerPrefs.GetInt("PuntosMaximos"));
        Assert.Equal(1, Social.Active.scores["LEADERBOARD_ID_NIVEL1"]);

        // The final screen only appears after a further delay of about a second.
        Avanzar(1.1f);
        Assert.True(tablero.juego.final.activeSelf);
        Assert.False(tablero.juego.gameObject.activeSelf);
        Assert.Equal(mejor.ToString("00"), GameObject.Find("RachaTextFinal").GetComponent<Text>().text);
        Assert.Equal(anuncios + 1, AdService.interstitialsShown);
    }

    [Fact]
    public void VolverAJugarReiniciaLaRachaYEmpiezaOtraPalabra()
    {
        Tablero tablero = Empezar(0);
        Formar(tablero, tablero.juego.Palabra);
        // 25 s covers the 23 s left plus the delay before the final screen.
        Avanzar(25);
        Assert.True(tablero.juego.final.activeSelf);

        tablero.Jugar();
        Assert.False(tablero.juego.final.activeSelf);
        Assert.True(tablero.juego.gameObject.activeSelf);
        Assert.Equal("00", tablero.juego.rachaText.text);
        Assert.Equal(20f, tablero.reloj.timeLeft);
        Assert.True(Enumerable.Range(0, 4).All(i => tablero.Boton(i).GetComponent<Button>().interactable));
        // After a restart, Destello (child 2 of the button) is back at scale .57.
        Assert.Equal(.57f, tablero.Boton(0).GetChild(2).localScale.x);
        Assert.Equal(Pista(tablero.juego.Palabra), tablero.juego.GetComponent<Text>().text);
    }
}
