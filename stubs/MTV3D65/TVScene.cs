// A stand-in for the MTV3D65 engine: the scene, its meshes, shaders, render surfaces and camera.
// A mesh is drawn as the outline of its sphere; what only a real renderer would show is left out.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MTV3D65
{
    public class TVScene
    {
        private readonly List<TVMesh> meshes = new List<TVMesh>();

        public void SetMaxAnisotropy(int anisotropy)
        {
        }

        public void SetTextureFilter(CONST_TV_TEXTUREFILTER filter)
        {
        }

        public void SetViewFrustum(float fieldOfView, float farPlane)
        {
            EngineState.FieldOfView = fieldOfView;
        }

        public TVRenderSurface CreateRenderSurface(int width, int height, bool depthBuffer,
            CONST_TV_RENDERSURFACEFORMAT format)
        {
            return new TVRenderSurface();
        }

        public TVMesh CreateMeshBuilder(string name)
        {
            TVMesh mesh = new TVMesh();
            meshes.Add(mesh);
            return mesh;
        }

        public TVMesh CreateBillboard(int texture, float x, float y, float z, float width, float height,
            string name, bool unused)
        {
            TVMesh billboard = CreateMeshBuilder(name);
            billboard.CreateSphere(width / 2, 0, 0);
            billboard.SetPosition(x, y, z);
            return billboard;
        }

        public TVShader CreateShader(string name)
        {
            return new TVShader();
        }

        // True when the segment meets the sphere of a mesh whose collision is enabled.
        public bool Collision(TV_3DVECTOR start, TV_3DVECTOR end, int unused, CONST_TV_TESTTYPE testType)
        {
            TV_3DVECTOR segment = EngineState.Subtract(end, start);
            // Each collidable mesh counts here as a sphere, taken from CreateSphere or from half a
            // billboard's width, and the test type is ignored, whereas the engine tests against
            // the mesh itself.
            foreach (TVMesh mesh in meshes.FindAll(candidate => candidate.collision))
            {
                TV_3DVECTOR toCentre = EngineState.Subtract(mesh.position, start);
                float along = Math.Max(0, Math.Min(1, EngineState.Dot(toCentre, segment) / EngineState.Dot(segment, segment)));
                TV_3DVECTOR nearest = EngineState.Subtract(toCentre,
                    new TV_3DVECTOR(segment.x * along, segment.y * along, segment.z * along));
                if (EngineState.Dot(nearest, nearest) <= mesh.radius * mesh.radius)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class TVMesh
    {
        internal TV_3DVECTOR position;
        internal float radius;
        internal bool collision = true;

        public void CreateSphere(float sphereRadius, int slices, int stacks)
        {
            radius = sphereRadius;
        }

        /// <summary>
        /// In this stub LoadTVM only looks for the file and loads no geometry, so the mesh keeps
        /// radius 0 for Render and Collision, whereas the engine loads the model.
        /// </summary>
        public void LoadTVM(string file, bool unused1, bool unused2)
        {
            EngineState.Find(file);
        }

        public void SetPosition(float x, float y, float z)
        {
            position = new TV_3DVECTOR(x, y, z);
        }

        public void SetCollisionEnable(bool enable)
        {
            collision = enable;
        }

        // Draws the outline of the sphere in the frame, unless a render surface is being drawn.
        public void Render()
        {
            if (EngineState.RenderingToSurface)
            {
                return;
            }
            float x, y;
            float depth = EngineState.Project(position, out x, out y);
            if (depth > 0)
            {
                float r = radius * EngineState.Focal / depth;
                EngineState.Canvas.DrawEllipse(Pens.White, x - r, y - r, 2 * r, 2 * r);
            }
        }

        public void SetTexture(int texture)
        {
        }

        public void SetTextureEx(int layer, int texture)
        {
        }

        public void SetLightingMode(CONST_TV_LIGHTINGMODE mode)
        {
        }

        public void SetMeshFormat(int format)
        {
        }

        public void SetCullMode(CONST_TV_CULLING culling)
        {
        }

        public void SetBillboardType(CONST_TV_BILLBOARDTYPE type)
        {
        }

        public void SetShader(TVShader shader)
        {
        }

        public void SetScale(float x, float y, float z)
        {
        }

        public void RotateX(float angle)
        {
        }

        public void RotateY(float angle)
        {
        }

        public void LookAtPoint(TV_3DVECTOR point)
        {
        }
    }

    public class TVShader
    {
        public void CreateFromEffectFile(string file)
        {
            EngineState.Find(file);
        }
    }

    // What is drawn between StartRender and EndRender goes to the surface, which is never shown.
    public class TVRenderSurface
    {
        public void StartRender()
        {
            EngineState.RenderingToSurface = true;
        }

        public void EndRender()
        {
            EngineState.RenderingToSurface = false;
        }
    }

    public class TVCamera
    {
        internal TV_3DVECTOR Position, LookAt;

        public void SetCamera(float x, float y, float z, float lookX, float lookY, float lookZ)
        {
            Position = new TV_3DVECTOR(x, y, z);
            LookAt = new TV_3DVECTOR(lookX, lookY, lookZ);
        }
    }
}
