using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Exo shape interface
/// </summary>
public interface IExoShape
{    
    // Shape body radius
    float BodyRadius { get; set; }   
    GameObject GameObject { get; }

    // Shapes
    List<Shape> Shapes { get; } // could also be in boss (manager pattern)
    // Number of shapes
    int NumShapes { get; }

    // Number of shapes still alive
    int NumShapesAlive { get; }

    /// <summary>
    /// Health is counted in whole numbers and is read-only through this interface.
    /// </summary>
    int MaxHealth { get; }
    int CurHealth { get; }

    // Instantiate exoshape
    void Initialize();
    void startRage(float intensity = 0.1f); // beware only use small values, otherwise distortion

    void stopRage();

    void ChangeDamageableExoShapes(); // set some activity
}
