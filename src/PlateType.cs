/*
 * Nine plate kinds are numbered 0 to 8, with score250 as the default value.
 */
using UnityEngine;

public enum PlateType { score250, score500, score750, score1000, score2000, scoreFunky, acceleratorPlate, deceleratorPlate, bouncePlate }
