using UnityEngine;

namespace Tiled2Unity
{
    // In Tiled, each tile can have multiple animation frames
    // An animted tile's mesh can overlap or cover multiple frames over time
    // To animate a tile, we set:
    //      StartTime - When animation starts (seconds)
    //      Duration  - How long animation lasts (seconds)
    //      TotalAnimation - Measure of how long all the frames last (seconds)
    public class TileAnimator : MonoBehaviour
    {
        public float StartTime = -1;                // -1 is default and ignored
        public float Duration = -1;                 // -1 is default and ignored
        public float TotalAnimationTime = -1;       // -1 is default and ignored

        private float timer;
        private MeshRenderer meshRenderer;

        void Awake()
        {
            this.meshRenderer = this.GetComponent<MeshRenderer>();
        }

        void Start()
        {
            this.timer = 0;
        }

        void Update()
        {
            this.timer += Time.deltaTime;
            // A TotalAnimationTime at or below zero is ignored, as the timer could never be brought
            // within it.
            while (this.TotalAnimationTime > 0 && this.timer > this.TotalAnimationTime)
            {
                this.timer -= this.TotalAnimationTime;
            }

            // Shown only within [StartTime, StartTime + Duration). For example, with start 0.2,
            // duration 0.1 and total 0.4, the frame is visible from 0.2 up to 0.3 in each cycle.
            this.meshRenderer.enabled = (this.timer >= this.StartTime) && (this.timer < this.StartTime + this.Duration);
        }
    }
}
