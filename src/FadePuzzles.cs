using UnityEngine;

// Fade on a puzzle canvas's fade image: the same fade(bool, float) as FadeInterFaz.
public class FadePuzzles : FadeInterFaz { }
