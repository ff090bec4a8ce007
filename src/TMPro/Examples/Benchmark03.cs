/*
 * Spawns `NumberOfNPC` yellow "@" labels at the origin, either as `TextMeshPro` objects or as
 * legacy `TextMesh` objects, to compare the two kinds of text.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType = 0;
        public Font TheFont;


        public int NumberOfNPC = 12;


        void Awake()
        {
        }

        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // A `SpawnType` of 0 selects `TextMeshPro`. Any other value uses `TextMesh` with
                // `TheFont`, which must then be assigned.
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0f, 0);

                    TextMeshPro text = go.AddComponent<TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;
					text.fontSize = 96;
					text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh text = go.AddComponent<TextMesh>();
                    // The renderer's shared material is taken from the font so that the legacy
                    // mesh draws with that font's glyph texture.
                    text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    text.font = TheFont;
                    text.anchor = TextAnchor.MiddleCenter;
					text.fontSize = 96;
                    text.color = new Color32(255, 255, 0, 255);
                    text.text = "@";
                }
            }
        }
    }
}
