/*
 * Inherits all Energy pickup behaviour unchanged; it declares no members.
 */
using UnityEngine;

public class EnergyBonus : Energy {
}
