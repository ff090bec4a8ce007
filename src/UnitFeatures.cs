/*
 * Serializable holder whose only field is a unit's movement settings.
 */
using System;

[Serializable]
public class UnitFeatures {
	public UnitFeaturesMovenent movenent;
}
