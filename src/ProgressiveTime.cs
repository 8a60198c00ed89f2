using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// The game's clock. While not paused it counts timeLeft down each frame and shows the whole
/// seconds left on its object's Text. At 0 it ends the game on the board.
/// </summary>
public class ProgressiveTime : MonoBehaviour
{
    public float timeLeft; // Segundos que quedan
    public bool Pausa; // Detiene el reloj
    public GameScript juego; // Tablero que termina cuando se acaba el tiempo

    void Update()
    {
        if (Pausa)
            return;
        timeLeft -= Time.deltaTime; // descuenta el tiempo del cuadro
        if (timeLeft <= 0)
        {
            //Fin del juego por tiempo
            timeLeft = 0;
            juego.DesactivarBotones();
            juego.EndTime();
            // Alerta hides this object, so the game ends only once.
            juego.Alerta("TIEMPO");
        }
        GetComponent<Text>().text = Math.Ceiling(timeLeft).ToString();
    }

    //Suma tiempo por una palabra correcta
    public void SumarTiempo()
    {
        timeLeft += 3f;
    }
}
