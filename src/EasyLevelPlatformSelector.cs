using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// This class is responsible for drawing the next platform after a given platform.
/// It does this by being drawn from a normal distribution given by a function

public class EasyLevelPlatformSelector : PlatformSelector
{
    /// Function that takes x between 0 and 1 and returns the probability for a platform to have that height

    protected override Vector2 Up(float x0, float y0)
    {
        // v is the horizontal run speed and v0 the vertical jump speed, as the formulas take them.
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;

        // With a negative gravity a this is the distance run up to the jump apex; a of zero gives an
        // infinite or NaN distance.
        float apexDistance = -v * v0 / a;
        float y = FormulaY(apexDistance, v, v0, a);

        float min = 0;
        // The height is capped both by the jump apex and by 40% of the spawn area's height.
        float max = Mathf.Min(y, PlatformController.SpawnBounds.size.y * 0.4f);
        float h = Rand(min, max);

        if (y0 + h > PlatformController.SpawnBounds.max.y)
            h = PlatformController.SpawnBounds.max.y - y0;

        // Keeping h just below the apex height leaves the horizontal formulas a real root; at or
        // above it they have none.
        if (h + EPSILON >= y)
            h = y - EPSILON;

        float minX;
        // A lower target uses FormulaX2 with zero initial speed as the near bound, in place of the
        // rising-jump formula.
        if (h < 0)
            minX = FormulaX2(h, v, 0, a);
        else
            minX = FormulaX1(h, v, v0, a);
        float maxX = FormulaX2(h, v, v0, a);
        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("EasyLevelPlatformSelector up: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("EasyLevelPlatformSelector up: Y error");

        return new Vector2(x1, y1);
    }

    protected override Vector2 Down(float x0, float y0)
    {
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;

        float min = PlatformController.SpawnBounds.min.y - y0;
        float max = -PlatformController.SpawnBounds.size.y * 0.4f;
        // Both bounds are zero or negative, so h is a drop below y0; the larger one is the smaller
        // drop, either to the spawn floor or 40% of the area height.
        float h = Rand(0, Mathf.Max(min, max));

        float minX = FormulaX2(h, v, 0, a);
        float maxX = FormulaX2(h, v, v0, a);
        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("EasyLevelPlatformSelector down: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("EasyLevelPlatformSelector down: Y error");

        return new Vector2(x1, y1);
    }

    protected override Vector2 Far(float x0, float y0)
    {
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;

        // A far platform sits at the same height, so only the horizontal reach is drawn.
        float h = 0;
        float minX = 0;
        float maxX = FormulaX2(h, v, v0, a);
        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("EasyLevelPlatformSelector far: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("EasyLevelPlatformSelector far: Y error");

        return new Vector2(x1, y1);
    }

    /// <summary>
    /// The result falls from 1 at r = 0 to 0 at r = 1, e.g. 0.75 at r = 0.5, so low values of r get
    /// more weight.
    /// </summary>
    protected override float Probability(float r)
    {
        if (r < 0 || r > 1)
        {
            Debug.LogError("CHOOSING PROBABYLITY OUTSIDE THE 0..1 RANGE");
            r = Mathf.Clamp(r, 0, 1);
        }

        return -r * r + 1;
    }

}
