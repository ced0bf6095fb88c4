// Stand-in for the game engine's parts: renderer, colliders, navigation agent and UI. It is not the
// engine: it holds only what the scripts in src/ call, with plain behaviour.
namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    // A sphere: two colliders touch when closer than their radii together.
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CharacterController : Component
    {
        public void Move(Vector3 motion){
            transform.position += motion;
        }
    }
}

namespace UnityEngine.AI
{
    // Moves its object straight toward the destination each frame unless stopped.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public int avoidancePriority = 50;
        public bool autoBraking = true;
        public bool isStopped;
        Vector3? target;

        public Vector3 destination{
            get => target ?? transform.position;
            set => target = value;
        }

        public float remainingDistance => Vector3.Distance(transform.position, destination);

        public bool pathPending => false;

        internal void Move(float deltaTime){
            if(!isStopped){
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }

    public class ScrollRect : Behaviour
    {
    }

    public class InputField : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    // Only here so that the namespace exists; no script uses its members.
    public class UnityEvent
    {
    }
}
