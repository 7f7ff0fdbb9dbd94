/*
 * Plays a looping sequence of textures, where each Frame pairs a texture with how long it stays
 * current. Frames are appended with Add, Advance accumulates elapsed game milliseconds and steps
 * to the next frame once the current frame's Timeout is passed, and CurrentFrame returns the frame
 * to draw.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace RangerWars
{
    public class Animation
    {
        List<Frame> Frames;
        int frameIndex = 0;
        /// <summary>
        /// Indexing an empty list throws, so at least one Add must come before any read of
        /// CurrentFrame or call to Advance.
        /// </summary>
        public Frame CurrentFrame { get { return Frames[frameIndex]; } }
        public Vector2 Origin { get; set; }

        int currentTime = 0;

        public Animation()
        {
            this.Frames = new List<Frame>();
            this.Origin = Vector2.Zero;
        }

        public Animation(Vector2 origin)
        {
            this.Frames = new List<Frame>();

            this.Origin = origin;
        }

        public void Add(Frame frame)
        {
            this.Frames.Add(frame);
        }
        
        /// <summary>
        /// Leftover time carries into the next frame, but at most one frame is stepped per call:
        /// Timeout 100, currentTime 90, plus 30 ms gives 120, which moves on with 20 ms already
        /// counted.
        /// </summary>
        public void Advance(GameTime gt)
        {
            currentTime += gt.ElapsedGameTime.Milliseconds;
            if (currentTime > Frames[frameIndex].Timeout)
            {
                currentTime -= Frames[frameIndex].Timeout;
                frameIndex++;
                if (frameIndex >= Frames.Count)
                {
                    frameIndex = 0;
                }
            }
        }
    }

    public class Frame
    {
        public Texture2D Texture;
        /// <summary>
        /// Milliseconds before Advance moves past this frame; the test is strict, so elapsed time
        /// must exceed this value.
        /// </summary>
        public int Timeout;

        public Frame(Texture2D texture, int timeout)
        {
            Texture = texture;
            Timeout = timeout;
        }
    }
}
