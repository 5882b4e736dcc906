using UnityEngine;

internal class Noise
{
    private Vector2 seed;
    private float speed;

    /// Initializes a new instance of the <see cref="Noise"/> class.
    /// <param name="speed">The speed of the noise movement.</param>
    public Noise (float speed)
    {
		// A random start point gives each instance its own curve.
		seed = new Vector2(Random.value, Random.value);
        this.speed = speed;
    }

    /// Updates the noise.
    /// <returns>The value of the current iteration.</returns>
	public float Update()
	{
		seed += Vector2.one * speed * Time.deltaTime;
		// Perlin output is roughly 0 to 1, remapped to -1 to 1. The seed moves along both axes at
		// speed per second.
		return Mathf.PerlinNoise(seed.x, seed.y) * 2 - 1;
	}
}
