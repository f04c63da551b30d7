/*
 * Chooses where the next platform goes for Up, Down and Far placements. It uses the character's
 * run speed, jump speed and vertical acceleration, along with the runner's jumpTime. Each
 * placement draws a height change h, bounds a horizontal value between minX and maxX using the
 * base class formulas, and draws x1 between them. The returned vector holds x1 and the absolute
 * height y0 + h. NaN or infinite results are only logged. Probability returns r itself after
 * clamping it to 0..1.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// This class is responsible for drawing the next platform after a given platform.
/// It does this by being drawn from a normal distribution given by a function

public class HardLevelPlatformSelector : PlatformSelector
{
    /// Function that takes x between 0 and 1 and returns the probability for a platform to have that height

    protected override Vector2 Up(float x0, float y0)
    {
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;
        // jumpTime splits the jump into a first phase lasting t and a ballistic remainder handled
        // by the formulas.
        float t = Running.Instance.jumpTime;

        // The apex distance and the two phases match the Extreme selector; here only Probability
        // differs.
        float apexDistance = -v * v0 / a;
        // hFloor is the FormulaY height reached at apexDistance.
        float hFloor = FormulaY(apexDistance, v, v0, a);
        // During t the character moves v * t across and v0 * t up; with v = 8, v0 = 12 and t =
        // 0.25 that gives hCeil = 2 and hCeil2 = 3.
        float hCeil = v * t;
        float hCeil2 = v0 * t;

        float min = 0;
        // The rise is capped at 40% of the spawn area's height; a spawn height of 20 limits it to
        // 8.
        float max = Mathf.Min(hCeil2 + hFloor, PlatformController.SpawnBounds.size.y * 0.4f);
        float h = Rand(min, max);

        // Keeps the new platform inside the spawn area's top edge; if y0 is already above that
        // edge, h becomes negative.
        if (y0 + h > PlatformController.SpawnBounds.max.y)
            h = PlatformController.SpawnBounds.max.y - y0;

        // Holds h at least EPSILON below the reachable total of hCeil2 + hFloor.
        if (h + EPSILON >= hCeil2 + hFloor)
            h = hCeil2 + hFloor - EPSILON;

        float minX;
        // A negative h uses FormulaX2 with zero jump speed. Below hCeil2, minX scales linearly:
        // with h = 1.5, hCeil2 = 3 and hCeil = 2, minX is 1. Above hCeil2, hCeil is added to
        // FormulaX1 applied to the height left over.
        if (h < 0)
            minX = FormulaX2(h, v, 0, a);
        else if (h < hCeil2)
            minX = hCeil * (h / hCeil2);
        else
            minX = hCeil + FormulaX1(h - hCeil2, v, v0, a);

        // maxX is hCeil plus FormulaX2 applied to the height left after the first phase, matching
        // the third minX case.
        float maxX = hCeil + FormulaX2(h - hCeil2, v, v0, a);

        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        // This logs a bad apex distance separately, which happens when acceleration.y is zero.
        if (Single.IsNaN(apexDistance) || Single.IsInfinity(apexDistance))
            Debug.Log("HardLevelPlatformSelector up: X1 error");
        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("HardLevelPlatformSelector up: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("HardLevelPlatformSelector up: Y error");

        return new Vector2(x1, y1);
    }

    protected override Vector2 Down(float x0, float y0)
    {
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;
        float t = Running.Instance.jumpTime;

        float min = PlatformController.SpawnBounds.min.y - y0;
        float max = -PlatformController.SpawnBounds.size.y * 0.4f;
        // For y0 inside the spawn area both bounds are negative, and Max keeps the shallower drop.
        // With min.y = 0, size 20 and y0 = 5, min is -5 and max is -8, so h is drawn between 0 and
        // -5.
        float h = Rand(0, Mathf.Max(min, max));
        float hCeil = v * t;
        float hCeil2 = v0 * t;

        // The nearest landing for a drop is computed as though no jump speed were used.
        float minX = FormulaX2(h, v, 0, a);
        float maxX = hCeil + FormulaX2(h - hCeil2, v, v0, a);
        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("HardLevelPlatformSelector down: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("HardLevelPlatformSelector down: Y error");

        return new Vector2(x1, y1);
    }

    protected override Vector2 Far(float x0, float y0)
    {
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;
        float t = Running.Instance.jumpTime;

        // Far keeps the same height and varies only the distance, from 0 up to maxX.
        float h = 0;
        float hCeil = v * t;
        float hCeil2 = v0 * t;
        float minX = 0;
        float maxX = hCeil + FormulaX2(h - hCeil2, v, v0, a);
        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("HardLevelPlatformSelector far: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("HardLevelPlatformSelector far: Y error");

        return new Vector2(x1, y1);
    }

    protected override float Probability(float r)
    {
        if (r < 0 || r > 1)
        {
            Debug.LogError("CHOOSING PROBABYLITY OUTSIDE THE 0..1 RANGE");
            r = Mathf.Clamp(r, 0, 1);
        }

        // Linear weighting, so larger r gets proportionally larger probability; 0.5 maps to 0.5.
        return r;
    }

}
