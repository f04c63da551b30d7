using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// This class is responsible for drawing the next platform after a given platform.
/// It does this by being drawn from a normal distribution given by a function

public class ExtremeLevelPlatformSelector : PlatformSelector
{
    /// Function that takes x between 0 and 1 and returns the probability for a platform to have that height

    protected override Vector2 Up(float x0, float y0)
    {
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;
        // The ascent is modelled in two parts: jumpTime seconds at the vertical speed, then a free
        // arc under gravity.
        float t = Running.Instance.jumpTime;

        float apexDistance = -v * v0 / a; // Distance run till max height
        float hFloor = FormulaY(apexDistance, v, v0, a); // Height floor for platform
        // Running at speed v for jumpTime t covers v * t; with v = 10 and t = 0.3 that is 3 units.
        float hCeil = v * t; // Height ceiling for platform
        float hCeil2 = v0 * t; // Height ceiling for platform

        float min = 0;
        // The reachable top is the climb during jumpTime plus the apex of the following arc, still
        // capped at 40% of the spawn height.
        float max = Mathf.Min(hCeil2 + hFloor, PlatformController.SpawnBounds.size.y * 0.4f);
        float h = Rand(min, max);

        if (y0 + h > PlatformController.SpawnBounds.max.y)
            h = PlatformController.SpawnBounds.max.y - y0;

        // Keeping h below the full reachable height leaves the arc formulas a real root.
        if (h + EPSILON >= hCeil2 + hFloor)
            h = hCeil2 + hFloor - EPSILON;

        float minX;
        if (h < 0)
            minX = FormulaX2(h, v, 0, a);
        else if (h < hCeil2)
            minX = hCeil * (h / hCeil2);
        else
            minX = hCeil + FormulaX1(h - hCeil2, v, v0, a);

        // The far bound likewise measures the arc from the end of the jumpTime phase.
        float maxX = hCeil + FormulaX2(h - hCeil2, v, v0, a);

        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("ExtremeLevelPlatformSelector up: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("ExtremeLevelPlatformSelector up: Y error");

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
        float h = Rand(0, Mathf.Max(min, max));
        float hCeil = v * t; // Height ceiling for platform
        float hCeil2 = v0 * t; // Height ceiling for platform

        float minX = FormulaX2(h, v, 0, a);
        // For a drop, h - hCeil2 is below zero, so the far reach includes the full climb phase and
        // then the fall.
        float maxX = hCeil + FormulaX2(h - hCeil2, v, v0, a);
        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("ExtremeLevelPlatformSelector down: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("ExtremeLevelPlatformSelector down: Y error");

        return new Vector2(x1, y1);
    }

    protected override Vector2 Far(float x0, float y0)
    {
        float v = character.speed.x;
        float v0 = character.speed.y;
        float a = character.acceleration.y;
        float t = Running.Instance.jumpTime;

        float h = 0;
        float hCeil = v * t; // Height ceiling for platform
        float hCeil2 = v0 * t; // Height ceiling for platform
        float minX = 0;
        // Level ground: the arc starts hCeil2 above the platform, so its fall is measured from
        // there.
        float maxX = hCeil + FormulaX2(h - hCeil2, v, v0, a);
        minX = TrueMin(h, minX);
        float x1 = Rand(minX, maxX);

        float y1 = y0 + h;

        if (Single.IsNaN(x1) || Single.IsInfinity(x1))
            Debug.Log("ExtremeLevelPlatformSelector far: X error");
        if (Single.IsNaN(y1) || Single.IsInfinity(y1))
            Debug.Log("ExtremeLevelPlatformSelector far: Y error");

        return new Vector2(x1, y1);
    }

    /// <summary>
    /// The result grows from 0 at r = 0 to 1 at r = 1, e.g. 0.25 at r = 0.5, so high values of r
    /// get more weight.
    /// </summary>
    protected override float Probability(float r)
    {
        if (r < 0 || r > 1)
        {
            Debug.LogError("CHOOSING PROBABYLITY OUTSIDE THE 0..1 RANGE");
            r = Mathf.Clamp(r, 0, 1);
        }

        return r * r;
    }

}
