/*
 * Stress-spawns NumberOfNPC text objects at the origin, each showing "@" in opaque yellow at size
 * 96. The objects use TextMeshPro when SpawnType is 0 and legacy TextMesh otherwise. This lets
 * both renderers be compared under the same load.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        /// <summary>
        /// Zero selects TextMeshPro. Any other value selects TextMesh with TheFont.
        /// </summary>
        public int SpawnType;
        public int NumberOfNPC = 12;
        /// <summary>
        /// Used only on the TextMesh path, where it must be assigned.
        /// </summary>
        public Font TheFont;

        void Awake()
        {
        }

        void Start()
        {
            // Every object shares the same position, so all copies overlap exactly at the origin.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro meshPro = go.AddComponent<TextMeshPro>();
                    meshPro.alignment = TextAlignmentOptions.Center;
                    meshPro.fontSize = 96;
                    meshPro.text = "@";
                    meshPro.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh meshPro = go.AddComponent<TextMesh>();
                    // A legacy TextMesh draws with its renderer's material, so the font's atlas
                    // material is applied here along with the font.
                    meshPro.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    meshPro.font = TheFont;
                    meshPro.anchor = TextAnchor.MiddleCenter;
                    meshPro.fontSize = 96;
                    meshPro.color = new Color32(255, 255, 0, 255);
                    meshPro.text = "@";
                }
            }
        }
    }
}
