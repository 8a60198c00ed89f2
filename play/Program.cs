// El arranque: arma el tablero, corre los cuadros del motor en tiempo real y lee un toque por línea.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

Tablero tablero = new Tablero();
BlockingCollection<string> lineas = new BlockingCollection<string>();
new Thread(() =>
{
    string linea;
    while ((linea = Console.ReadLine()) != null)
        lineas.Add(linea);
    lineas.CompleteAdding();
}) { IsBackground = true }.Start();

Console.WriteLine("Toques: nivel V, jugar, letra I, quitar I");
string anterior = null;
Stopwatch cuadro = Stopwatch.StartNew();
while (!lineas.IsCompleted)
{
    if (lineas.TryTake(out string linea, 50))
        Tocar(linea.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    Engine.Frame((float)cuadro.Elapsed.TotalSeconds);
    cuadro.Restart();
    string pantalla = tablero.Pantalla();
    if (pantalla != anterior)
    {
        string segundos = tablero.reloj.GetComponent<Text>().text;
        Console.WriteLine($"\n{pantalla}" + (segundos == "" ? "" : "\nTiempo: " + segundos));
    }
    anterior = pantalla;
}

// Un error en un toque se muestra y el juego sigue, como en el motor
void Tocar(string[] toque)
{
    try
    {
        switch (toque.Length > 0 ? toque[0] : "")
        {
            case "nivel": tablero.Nivel(float.Parse(toque[1])); break;
            case "jugar": tablero.Jugar(); break;
            case "letra": tablero.Letra(int.Parse(toque[1])); break;
            case "quitar": tablero.Quitar(int.Parse(toque[1])); break;
            default: Console.WriteLine("Toques: nivel V, jugar, letra I, quitar I"); break;
        }
    }
    catch (Exception error)
    {
        Console.WriteLine("Error: " + error.Message);
    }
}
