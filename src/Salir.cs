using UnityEngine;

/// <summary>
/// Leaves the finished game with an interstitial ad.
/// </summary>
public class Salir : MonoBehaviour
{
    //Muestra un anuncio a pantalla completa
    public void ShowInterstitial()
    {
        AdService.ShowInterstitial();
    }
}
