// Stand-in for Unity's renderers and art (UnityEngine): they hold what would be drawn, named
// placeholders for sprites, materials and gradients, and draw nothing.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Gradient { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        public Gradient colorGradient;
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { positions = new Vector3[count]; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Animator : Behaviour { }
}
