// Stand-in for the Unity engine, not Unity itself: the camera, 2D physics, and the renderer,
// animator, particles and sound, which are not rebuilt but hold what they are given. Animation
// triggers, sounds and pushes go to Engine.log, so that they can be printed and checked.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main => Object.FindObjectsOfType<Camera>()[0];

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2 / pixelHeight;
            return new Vector3(transform.position.x + (position.x - pixelWidth / 2f) * unit, transform.position.y + (position.y - pixelHeight / 2f) * unit, position.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Engine.log.Add(this.name + ": " + name);
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Engine.log.Add("sound " + clip.name);
        }
    }

    // Stand-in: the size of a UI object on the screen, in pixels, for the event system's pointer.
    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x * transform.localScale.x + other.size.x * other.transform.localScale.x
                && System.Math.Abs(a.y - b.y) * 2 < size.y * transform.localScale.y + other.size.y * other.transform.localScale.y;
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
        internal Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force = this.force + force;
            Engine.log.Add(name + " pushed by " + force);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // One fixed step: each body moves under its force and gravity, and a script's
        // OnTriggerEnter2D hears of each collider that its object's collider first overlaps.
        public static bool Simulate(float step)
        {
            BoxCollider2D[] colliders = Object.FindObjectsOfType<BoxCollider2D>();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // Unity's default force mode: the force acts over this one step on a mass of 1.
                body.velocity = body.velocity + (body.force + gravity * body.gravityScale) * step;
                body.force = new Vector2(0, 0);
                body.transform.position = (Vector2)body.transform.position + body.velocity * step;
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                foreach (BoxCollider2D other in colliders)
                {
                    if (other == box || !body.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!box.Overlaps(other))
                    {
                        Engine.touching.Remove((box, other));
                    }
                    else if (Engine.touching.Add((box, other)))
                    {
                        foreach (Component script in body.gameObject.components.ToArray())
                        {
                            Engine.Call(script, "OnTriggerEnter2D", other);
                        }
                        foreach (Component script in other.gameObject.components.ToArray())
                        {
                            Engine.Call(script, "OnTriggerEnter2D", box);
                        }
                    }
                }
            }
            return true;
        }
    }
}
