using UnityEngine;

/// <summary>
/// On a dinosaur's root: its zones call this instead of their own Movement, so the whole dinosaur
/// runs once shot at and stops when killed.
/// </summary>
public class BrontoScript : Movement {
}
