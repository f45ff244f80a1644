// Stand-in for Unity's UI (Image, RawImage, Text), its EventSystem, and TextMeshPro's TMP_Text
// with the per-character mesh that text effects move.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class RawImage : Component
    {
        public Texture texture { get; set; }
    }

    public class Text : Component
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>current is the most recently enabled one that is still enabled.</summary>
    public class EventSystem : MonoBehaviour
    {
        internal static readonly List<EventSystem> enabledSystems = new List<EventSystem>();
        public static EventSystem current => enabledSystems.LastOrDefault();
        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        private void OnEnable()
        {
            enabledSystems.Add(this);
            if (firstSelectedGameObject != null)
                SetSelectedGameObject(firstSelectedGameObject);
        }

        private void OnDisable() => enabledSystems.Remove(this);
    }
}

namespace TMPro
{
    public enum FontStyles { Normal = 0, LowerCase = 8, UpperCase = 16 }
    public enum VerticalAlignmentOptions { Top = 256, Middle = 512 }

    public struct TMP_CharacterInfo
    {
        public bool isVisible;
        public int vertexIndex;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
    }

    /// <summary>Keeps a copy of the mesh it is given: what is shown until the next one.</summary>
    public class CanvasRenderer
    {
        public Mesh mesh { get; private set; }
        public void SetMesh(Mesh mesh) => this.mesh = new Mesh { vertices = mesh.vertices };
    }

    public class TMP_Text : Component
    {
        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
        public FontStyles fontStyle { get; set; }
        public VerticalAlignmentOptions verticalAlignment { get; set; }
        public Mesh mesh { get; } = new Mesh();
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>
        /// One quad of four vertices per visible character, rich-text tags left out. Every character
        /// is counted; as in TextMeshPro the info array is reused and only a visible one gets a
        /// vertexIndex, so a space keeps whatever its slot held.
        /// </summary>
        public void ForceMeshUpdate()
        {
            string plain = Regex.Replace(text, "<[^>]*>", "");
            float width = fontSize / 2;
            int[] columns = Enumerable.Range(0, plain.Length).Where(i => !char.IsWhiteSpace(plain[i])).ToArray();
            textInfo.characterCount = plain.Length;
            if (textInfo.characterInfo.Length < plain.Length)
                System.Array.Resize(ref textInfo.characterInfo, plain.Length);
            for (int i = 0; i < plain.Length; i++)
                textInfo.characterInfo[i].isVisible = !char.IsWhiteSpace(plain[i]);
            for (int i = 0; i < columns.Length; i++)
                textInfo.characterInfo[columns[i]].vertexIndex = 4 * i;
            mesh.vertices = columns.SelectMany(column => new[]
            {
                new Vector3(column * width, 0), new Vector3(column * width, fontSize),
                new Vector3((column + 1) * width, fontSize), new Vector3((column + 1) * width, 0),
            }).ToArray();
        }
    }
}
