/*
 * Holds inspector references for a car selection view: five car materials, a body renderer,
 * texture and canvas lists, next and previous buttons, a loading object with three sprites, and a
 * lap label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarLevelController : MonoBehaviour
{
    public AudioSource Sound;
    public Material mCar1;
    public Material mCar2;
    public Material mCar3;
    public Material mCar4;
    public Material mCar5;
    public Renderer eagle_body;
    public List<Texture> CarTexture = new List<Texture>();
    public List<GameObject> CanvasCar = new List<GameObject>();
    public GameObject BtnNext;
    public GameObject BtnPre;
    public GameObject Loading;
    public Sprite Loading_1;
    public Sprite Loading_2;
    public Sprite Loading_3;
    public Text txtLap;
    private RectTransform rectTransform;
    private int random;
}
