/*
 * An empty serializable class that holds no fields and no behaviour.
 */
using System;

[Serializable]
public class BuildScenes {
}
