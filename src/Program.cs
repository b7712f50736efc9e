/*
 * Runs a windowed or fullscreen viewer of a rotating, tilted Earth with clouds and a layered
 * atmosphere, an orbiting Moon, a star sphere and a sun billboard. Main first shows the InfoGetter
 * form and reads its Settings. It then initialises the engine, loads textures by name, builds the
 * meshes and assigns their shaders. Each loop iteration advances the spins and the Moon's orbit by
 * elapsed time, reads keys and the mouse to place the camera, renders the scene once into a glow
 * surface and once to the screen, and overlays a sun glow when the sun is visible. The loop ends
 * on Escape or when the viewport form closes.
 */
using System;
using System.Windows.Forms;

using MTV3D65;

namespace HLSLBluePlanet
{
    /// <summary>
    /// Body the camera circles: EARTH means the origin, MOON means the Moon's current position.
    /// </summary>
    enum ORBITING_POINT
    {
        EARTH,
        MOON
    }

    /// <summary>
    /// Where the camera aims; CURRENT_BODY means whichever body is being orbited, so keys 1 and 2
    /// can share it.
    /// </summary>
    enum LOOKAT_POINT
    {
        CURRENT_BODY,
        EARTH,
        MOON
    }

    static class Program
    {
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            TVEngine engine = new TVEngine();
            TVScene scene = new TVScene();
            TVInputEngine input = new TVInputEngine();

            TVTextureFactory textureFactory = new TVTextureFactory();
            TVAtmosphere atmosphere = new TVAtmosphere();
            TVGlobals globals = new TVGlobals();
            TVLightEngine lightEngine = new TVLightEngine();
            TVMathLibrary math = new TVMathLibrary();
            TVGraphicEffect graphicEffect = new TVGraphicEffect();
            TVScreen2DImmediate screen = new TVScreen2DImmediate();

            Viewport game = null;
            bool _haltLoop = false;

            Application.EnableVisualStyles();

            // Application.Run blocks until the settings form closes; its Settings and HasQuit are
            // read only afterwards.
            InfoGetter ig = new InfoGetter();
            Application.Run(ig);

            Settings settings = ig.Settings;
            #region Settings

            // Quitting the settings form ends the program before any engine or window setup.
            if (ig.HasQuit)
            {
                return;
            }
            ig = null;

            TimeManager.Initialize();

            engine.SetDebugFile(Application.StartupPath + "\\Debug.txt");
            engine.SetBetaKey(settings.betaUser, settings.betaKey);

            // In fullscreen the engine owns the display and game stays null; every later use of
            // game is guarded by the same isFullscreen test.
            if (settings.isFullscreen)
            {
                engine.Init3DFullscreen(settings.FullscreenWidth, settings.FullscreenHeight, 32, true, false,
                                        CONST_TV_DEPTHBUFFERFORMAT.TV_DEPTHBUFFER_BESTBUFFER, 1f);
            }
            else
            {
                game = new Viewport();
                // The engine renders into the picture box's window handle, so the Viewport form
                // must exist before initialisation.
                engine.Init3DWindowed(game.picViewport.Handle, true);
            }

            // Degrees apply to the angles passed to the engine after this call, including the
            // 23-degree RotateX tilts below.
            engine.SetAngleSystem(CONST_TV_ANGLE.TV_ANGLE_DEGREE);

            engine.SetFPUPrecision(true);

            engine.SetSearchDirectory("..\\..\\Media");
            engine.DisplayFPS(true);

            // DriverDefault leaves the driver's choice untouched; any other value turns vsync on
            // only when it is Enabled.
            if (settings.usesVSync != ThreeState.DriverDefault)
            {
                engine.SetVSync(settings.usesVSync == ThreeState.Enabled);
            }

            // Same rule as vsync, with the sample count taken from Settings.MultisampleType.
            if (settings.usesFSAA != ThreeState.DriverDefault)
            {
                engine.SetAntialiasing(settings.usesFSAA == ThreeState.Enabled, settings.MultisampleType);
            }
            #endregion

            if (!settings.isFullscreen)
            {
                // Closing the window only raises this flag; the render loop sees it at its next
                // test and Main returns.
                game.FormClosed += (a, b) => {
                    _haltLoop = true;
                };
            }

            if (!settings.isFullscreen)
            {
                game.Show();
                // Lets the newly shown form process its pending messages before the loading below
                // begins.
                Application.DoEvents();
            }

            scene.SetMaxAnisotropy(16);
            scene.SetTextureFilter(CONST_TV_TEXTUREFILTER.TV_FILTER_ANISOTROPIC);
            // The far distance of 100000 easily covers the sun billboard at z 7500 and the Moon's
            // orbit of radius 1506.
            scene.SetViewFrustum(60f, 100000f);

            textureFactory.SetTextureMode(CONST_TV_TEXTUREMODE.TV_TEXTUREMODE_BETTER);

            input.Initialize(true, true);

            TVCamera camera = new TVCamera();
            engine.SetCamera(camera);

            // Each texture is registered under a name that the GetTex calls below look up, so a
            // renamed entry must change in both places.
            textureFactory.LoadTexture("CloudsEast.dds", "CloudsEast");
            textureFactory.LoadTexture("CloudsWest.dds", "CloudsWest");
            textureFactory.LoadTexture("CloudsNormal.dds", "CloudsNormal");
            textureFactory.LoadTexture("MoonNormal.dds", "MoonNormal");
            textureFactory.LoadTexture("MoonDiffuse.dds", "MoonDiffuse");
            textureFactory.LoadTexture("EarthParallax.dds", "EarthParallax");
            textureFactory.LoadTexture("Stars.dds", "Stars");
            textureFactory.LoadTexture("EarthEmissive.dds", "EarthEmissive");
            textureFactory.LoadTexture("DiffuseSpecEast.dds", "DiffuseSpecEast");
            textureFactory.LoadTexture("DiffuseSpecWest.dds", "DiffuseSpecWest");
            textureFactory.LoadTexture("Sun.dds", "Sun");
            textureFactory.LoadTexture("SunGlow.dds", "SunGlow");

            // The light points along −z, from the sun billboard's position at z 7500 toward the
            // origin.
            int sun = lightEngine.CreateDirectionalLight(new TV_3DVECTOR(0, 0, -1), 0.8f, 0.8f, 0.8f, "Sun");
            lightEngine.EnableLight(sun, true);
            lightEngine.SetLightProperties(sun, true, false, false);

            // Additive blending makes the 2D sun glow brighten whatever lies beneath it.
            screen.Settings_SetAlphaBlending(true, CONST_TV_BLENDINGMODE.TV_BLEND_ADD);
            screen.Settings_SetAlphaTest(false, 0);
            screen.Settings_SetTextureFilter(CONST_TV_TEXTUREFILTER.TV_FILTER_ANISOTROPIC);

            // This 384×384 offscreen surface receives the first render pass of each frame and is
            // the glow effect's source.
            TVRenderSurface renderSurface = scene.CreateRenderSurface(384, 384, true,
                CONST_TV_RENDERSURFACEFORMAT.TV_TEXTUREFORMAT_X8R8G8B8);
            graphicEffect.InitGlowEffect(renderSurface);
            graphicEffect.SetGlowParameters(new TV_COLOR(1f, 1f, 1f, 1f), 0.7f, 1f);

            // Earth is never moved in this code; the camera logic below treats the origin as its
            // centre.
            TVMesh earth = scene.CreateMeshBuilder("Earth");
            earth.CreateSphere(100f, 100, 100);
            earth.SetTextureEx(0, globals.GetTex("DiffuseSpecEast"));
            earth.SetTextureEx(1, globals.GetTex("DiffuseSpecWest"));
            earth.SetTextureEx(2, globals.GetTex("EarthParallax"));
            earth.SetTextureEx(3, globals.GetTex("EarthEmissive"));
            earth.SetLightingMode(CONST_TV_LIGHTINGMODE.TV_LIGHTING_NORMAL);
            earth.SetMeshFormat(23);
            earth.SetCollisionEnable(true);
            // Earth and clouds get the same 23-degree tilt and the same spin rate in the loop, so
            // the cloud shell stays aligned with the surface.
            earth.RotateX(23f);

            TVMesh clouds = scene.CreateMeshBuilder("Clouds");
            // Radius 102 puts the cloud shell just above the radius-100 surface.
            clouds.CreateSphere(102f, 100, 100);
            clouds.SetTextureEx(0, globals.GetTex("CloudsEast"));
            clouds.SetTextureEx(1, globals.GetTex("CloudsWest"));
            clouds.SetTextureEx(2, globals.GetTex("CloudsNormal"));
            clouds.SetLightingMode(CONST_TV_LIGHTINGMODE.TV_LIGHTING_NORMAL);
            clouds.SetMeshFormat(19);
            clouds.SetCollisionEnable(false);
            clouds.RotateX(23f);

            TVMesh atmosphereFront = scene.CreateMeshBuilder("AtmosphereFront");
            // The two atmosphere shells, radius 106 and 108, share one shader.
            atmosphereFront.CreateSphere(106f, 100, 100);
            atmosphereFront.SetLightingMode(CONST_TV_LIGHTINGMODE.TV_LIGHTING_NORMAL);
            atmosphereFront.SetMeshFormat(256);
            atmosphereFront.SetCollisionEnable(false);

            TVMesh atmosphereBack = scene.CreateMeshBuilder("AtmosphereBack");
            atmosphereBack.CreateSphere(108f, 100, 100);
            atmosphereBack.SetLightingMode(CONST_TV_LIGHTINGMODE.TV_LIGHTING_NORMAL);
            atmosphereBack.SetMeshFormat(256);
            atmosphereBack.SetCollisionEnable(false);
            // Front culling leaves only the inside faces of the outer shell, the part on the far
            // side from the camera.
            atmosphereBack.SetCullMode(CONST_TV_CULLING.TV_FRONT_CULL);

            TVMesh moon = scene.CreateMeshBuilder("Moon");
            moon.CreateSphere(2.73f, 100, 100);
            moon.SetTextureEx(0, globals.GetTex("MoonDiffuse"));
            moon.SetTextureEx(1, globals.GetTex("MoonNormal"));
            moon.SetLightingMode(CONST_TV_LIGHTINGMODE.TV_LIGHTING_NORMAL);
            moon.SetMeshFormat(19);
            moon.SetCollisionEnable(true);

            TVMesh stars = scene.CreateMeshBuilder("Stars");
            stars.LoadTVM("SkySphere.TVM", false, false);
            stars.SetTexture(globals.GetTex("Stars"));
            stars.SetScale(100f, 100f, 100f);
            stars.SetCollisionEnable(false);

            TV_3DVECTOR sunPos = new TV_3DVECTOR(0, 0, 7500f);
            // The same sunPos is reused for the glow projection and the occlusion test, so the
            // billboard, the glow and the test all stay in step.
            TVMesh sunBillboard = scene.CreateBillboard(globals.GetTex("Sun"),
                sunPos.x, sunPos.y, sunPos.z, 500f, 500f, "Sun", true);
            sunBillboard.SetBillboardType(CONST_TV_BILLBOARDTYPE.TV_BILLBOARD_FREEROTATION);
            sunBillboard.SetCollisionEnable(false);

            TVShader planetShader = scene.CreateShader("PlanetShader");
            planetShader.CreateFromEffectFile("..\\PlanetShader.fx");
            earth.SetShader(planetShader);

            TVShader satelliteShader = scene.CreateShader("SatelliteShader");
            satelliteShader.CreateFromEffectFile("..\\SatelliteShader.fx");
            moon.SetShader(satelliteShader);

            TVShader cloudsShader = scene.CreateShader("CloudsShader");
            cloudsShader.CreateFromEffectFile("..\\CloudsShader.fx");
            clouds.SetShader(cloudsShader);

            TVShader atmosphereShader = scene.CreateShader("AtmosphereShader");
            atmosphereShader.CreateFromEffectFile("..\\AtmosphereShader.fx");
            atmosphereFront.SetShader(atmosphereShader);
            atmosphereBack.SetShader(atmosphereShader);

            TimeManager.Instance.UpdateTime();

            if (!settings.isFullscreen)
            {
                game.picViewport.Image = null;
            }

            // mouseButton only receives the mouse-button states, which are ignored.
            bool loopAlive = true, mouseButton = false, orbiting = true;
            int mouseX = 0, mouseY = 0, mouseZ = 0;
            // zoomScale sets the wheel zoom per body. For example, a wheel delta of 120 moves the
            // camera 1.2 × 4 = 4.8 units around the Earth but 0.6 units around the Moon.
            float alpha = 0, beta = 0, distance = 250.0f, zoomScale = 4.0f;
            // Colour for all four corners of the sun-glow quad, computed once outside the loop.
            int flareColor = globals.RGBA(0.5f, 0.5f, 0.4875f, 1f);

            // moonAlpha is the Moon's orbital angle in degrees and moonBeta its latitude.
            float moonAlpha = 0, moonBeta = 0;

            ORBITING_POINT targetOrbitingBody = ORBITING_POINT.EARTH;
            LOOKAT_POINT targetLookAtBody = LOOKAT_POINT.CURRENT_BODY;
            // All four are reassigned in every iteration before they are used.
            TV_3DVECTOR satelliteOffset, focalOffset, cameraOffset, moonPosition;
            TV_2DVECTOR sun2Dpos = new TV_2DVECTOR();

            // Escape clears loopAlive; closing the window sets _haltLoop.
            while (loopAlive && !_haltLoop)
            {
                // DoEvents keeps the window responsive and is what lets the FormClosed handler
                // run.
                Application.DoEvents();
                TimeManager.Instance.UpdateTime();
                float elapsed = TimeManager.Instance.ElapsedTime;

                if (input.IsKeyPressed(CONST_TV_KEY.TV_KEY_ESCAPE))
                {
                    loopAlive = false;
                }

                // The spin scales with elapsed time, so its speed does not depend on frame rate;
                // an elapsed of 20, for example, turns both meshes 0.05 degrees.
                earth.RotateY((5.0f/2000.0f) * elapsed);
                clouds.RotateY((5.0f/2000.0f) * elapsed);

                // For example, an elapsed of 20 adds 0.1 degrees to the orbital angle.
                moonAlpha += (1.0f/200.0f) * elapsed;
                // Latitude swings between +23 and −23: it is 23 at moonAlpha 0, 0 at 90 and −23 at
                // 180.
                moonBeta = (float)Math.Cos(math.Deg2Rad(moonAlpha)) * 23;
                // The Moon circles the origin at radius 1506. moonPosition is reused below as the
                // orbit or look-at centre.
                moonPosition = math.MoveAroundPoint(new TV_3DVECTOR(0, 0, 0), 1506.0f, moonAlpha, moonBeta);
                moon.SetPosition(moonPosition.x, moonPosition.y, moonPosition.z);
                // Keeps one face of the Moon turned toward the origin.
                moon.LookAtPoint(new TV_3DVECTOR(0, 0, 0));

                // Keys 1, 2, 3 and 6 choose the orbited and aimed-at bodies and reset distance to
                // 250 for the Earth or 25 for the Moon; all are tested every frame, so when keys
                // are held together the later test wins.
                if (input.IsKeyPressed(CONST_TV_KEY.TV_KEY_1))
                {
                    targetLookAtBody = LOOKAT_POINT.CURRENT_BODY;
                    targetOrbitingBody = ORBITING_POINT.EARTH;
                    distance = 250;
                }

                if (input.IsKeyPressed(CONST_TV_KEY.TV_KEY_2))
                {
                    targetLookAtBody = LOOKAT_POINT.CURRENT_BODY;
                    targetOrbitingBody = ORBITING_POINT.MOON;
                    distance = 25;
                }

                if (input.IsKeyPressed(CONST_TV_KEY.TV_KEY_3))
                {
                    targetLookAtBody = LOOKAT_POINT.EARTH;
                    targetOrbitingBody = ORBITING_POINT.MOON;
                    distance = 25;
                }

                // Key 4 hands the angles to the mouse; key 5 starts the automatic orbit and resets
                // the distance for the current body.
                if (input.IsKeyPressed(CONST_TV_KEY.TV_KEY_4))
                {
                    orbiting = true;
                }

                if (input.IsKeyPressed(CONST_TV_KEY.TV_KEY_5))
                {
                    orbiting = false;
                    distance = targetOrbitingBody == ORBITING_POINT.EARTH ? 250 : 25;
                }

                if (input.IsKeyPressed(CONST_TV_KEY.TV_KEY_6))
                {
                    targetLookAtBody = LOOKAT_POINT.MOON;
                    targetOrbitingBody = ORBITING_POINT.EARTH;
                    distance = 250;
                }

                // satelliteOffset is the orbit centre and focalOffset the aim point, and new
                // TV_3DVECTOR() gives the origin. Key 3 therefore orbits the Moon while aiming at
                // the origin.
                if (targetOrbitingBody == ORBITING_POINT.MOON)
                {
                    satelliteOffset = moonPosition;
                    zoomScale = 0.5f;
                    if (targetLookAtBody == LOOKAT_POINT.CURRENT_BODY)
                    {
                        focalOffset = moonPosition;
                    }
                    else
                    {
                        focalOffset = new TV_3DVECTOR();
                    }
                }
                else
                {
                    zoomScale = 4.0f;
                    satelliteOffset = new TV_3DVECTOR();
                    if (targetLookAtBody == LOOKAT_POINT.MOON)
                    {
                        focalOffset = moonPosition;
                    }
                    else
                    {
                        focalOffset = new TV_3DVECTOR();
                    }
                }

                input.GetMouseState(ref mouseX, ref mouseY, ref mouseButton, ref mouseButton, ref mouseButton, ref mouseButton, ref mouseZ);
                // The wheel zoom applies in both modes, but the zero clamp below runs only while
                // orbiting.
                distance += ((mouseZ / 100f) * zoomScale);

                if (orbiting)
                {
                    // Mouse movement turns the camera by 1/25 degree per unit: a mouseX of 50 adds
                    // 2 to alpha, and a mouseY of 50 subtracts 2 from beta.
                    beta -= (mouseY / 25.0f);
                    alpha += (mouseX / 25.0f);
                    if (distance <= 0) { distance = 0; }
                }
                else
                {
                    // In the automatic orbit, alpha falls by 0.01 per elapsed unit and beta
                    // follows sin(alpha)×20, so the camera bobs between 20 and −20 as it circles.
                    alpha -= ((1.0f/100.0f) * elapsed);
                    beta = (float)Math.Sin(math.Deg2Rad(alpha)) * 20;
                }

                // Places the camera distance units from the orbit centre at angles alpha and beta,
                // the same way the Moon itself is placed.
                cameraOffset = math.MoveAroundPoint(satelliteOffset, distance, alpha, beta);

                camera.SetCamera(cameraOffset.x, cameraOffset.y, cameraOffset.z,
                    focalOffset.x, focalOffset.y, focalOffset.z);

                // First pass: everything except the stars goes into the glow surface, so
                // UpdateGlow derives the glow from the sun, atmosphere, planet and Moon alone.
                renderSurface.StartRender();

                sunBillboard.Render();
                atmosphereBack.Render();
                earth.Render();
                clouds.Render();
                atmosphereFront.Render();
                moon.Render();

                renderSurface.EndRender();
                graphicEffect.UpdateGlow();

                // The second pass draws the full scene to the screen, with the star sphere drawn
                // first.
                engine.Clear();
                stars.Render();
                sunBillboard.Render();
                atmosphereBack.Render();
                earth.Render();
                clouds.Render();
                atmosphereFront.Render();
                moon.Render();
                screen.Action_Begin2D();

                // The glow is drawn only when the sun projects onto the screen and the line from
                // the camera to the sun hits no collision-enabled mesh; only Earth and the Moon
                // enable collision, so only they can hide it.
                if (math.Project3DPointTo2D(sunPos, ref sun2Dpos.x, ref sun2Dpos.y, true))
                {
                    if (!scene.Collision(cameraOffset, sunPos, 1, CONST_TV_TESTTYPE.TV_TESTTYPE_ACCURATETESTING))
                    {
                        // The 256×256 quad is centred on the sun's screen position; a sun at (400,
                        // 300), for example, fills (272, 172) to (528, 428).
                        screen.Draw_Texture(globals.GetTex("SunGlow"),
                                            sun2Dpos.x - 128, sun2Dpos.y - 128,
                                            sun2Dpos.x + 128, sun2Dpos.y + 128,
                                            flareColor, flareColor, flareColor, flareColor);
                    }
                }

                screen.Action_End2D();

                // The glow is composited over the 2D overlay before the frame is presented.
                graphicEffect.DrawGlow();

                engine.RenderToScreen();
            }
        }
    }
}
