/*
 * xUnit facts that drive the game scripts through the same builders and host helpers as the
 * example, asserting on labels, positions, velocities and scene membership. Parallel runs are
 * disabled because Scene, Input and the scripts' static fields, such as QMoedas, Score, HighScore
 * and PodeClicar, are shared across the process. Tests that depend on one of these statics set it
 * themselves. Load registers the builders, loads the scene and runs one frame, so each Start has
 * run before the test acts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job of ../shared/jobs.md, with the rules it rests on.
public class GameTests
{
    static void Load(string scene)
    {
        Scenes.Register();
        Scene.Load(scene);
        Scene.Frame(Scenes.Step);
    }

    /// <summary>
    /// Returns only from active objects. A missing or inactive name throws NullReferenceException
    /// rather than returning null.
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    // A wave grows toward its largest scale and is gone after 2 s.
    static void GrowsAndGoes(GameObject wave)
    {
        Scenes.Wait(1);
        Assert.InRange(wave.transform.localScale.x, 1.5f, 2.75f);
        Scenes.Wait(1.1f);
        Assert.DoesNotContain(wave, Scene.Objects);
    }

    [Fact]
    public void Job1_MenuLoadsEachGameAndEscapeComesBack()
    {
        Load("Menu");
        Find<MenuScript>("Menu").CubePhysicsGo();
        // One frame is enough, because a LoadLevel request is applied at the end of the frame.
        Scene.Frame(Scenes.Step);
        Assert.NotNull(GameObject.Find("Geral"));
        // The Tap frame both marks Escape as down for Update and loads the requested scene at its
        // end.
        Scenes.Tap(KeyCode.Escape);
        Find<MenuScript>("Menu").AngryGasGo();
        Scene.Frame(Scenes.Step);
        Assert.NotNull(GameObject.Find("CaixadeSom"));
        Scenes.Tap(KeyCode.Escape);
        Assert.NotNull(GameObject.Find("Menu"));
    }

    [Fact]
    public void Job2_ExitReachesTheHost()
    {
        Load("Menu");
        var quit = false;
        Action stop = () => quit = true;
        Application.quitting += stop;
        Find<MenuScript>("Menu").ExitGame();
        // The handler is removed from the static event, so later tests raising quitting do not
        // call it.
        Application.quitting -= stop;
        Assert.True(quit);
    }

    [Fact]
    public void Job3_ClockRunsOutAndStopsTheDrums()
    {
        Load("Game");
        var geral = Find<GeralScript>("Geral");
        Scenes.Wait(0.08f);
        Assert.Equal("59.9s", geral.TempoT.text);
        Scenes.Wait(60);
        Assert.Equal("0.0s", geral.TempoT.text);
        Assert.True(geral.EndGame.enabled && geral.EndGameHigh.enabled);
        Assert.Equal("HighScore: " + CuboFisica.HighScore, geral.EndGameHigh.text);
        // After time runs out, Space must spawn no wave.
        Scenes.Tap(KeyCode.Space);
        Assert.Null(GameObject.Find("Wave(Clone)"));
    }

    [Fact]
    public void Job4_CoinsComeEveryThreeSecondsUpToTheCount()
    {
        // QMoedas is static and keeps its value across tests, so it is set before Load.
        GeralScript.QMoedas = 30;
        Load("Game");
        Assert.Single(GameObject.FindGameObjectsWithTag("MoedaPrata"));
        Scenes.Wait(3);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("MoedaOuro").Length);
        Assert.Equal(2, GeralScript.QMoedas);
        GeralScript.QMoedas = 25;
        Scenes.Wait(3);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("MoedaPrata").Length);
    }

    [Fact]
    public void Job5_DrumsFireOnTheirMouseButtonOrSpace()
    {
        Load("Game");
        Scenes.Tap(KeyCode.Mouse1);
        // Mouse1 is Mouse0 + 1, which matches GetMouseButtonDown(1). Only drum 1, at x 8, should
        // fire.
        Assert.Equal(8, GameObject.Find("Wave(Clone)").transform.position.x);
        Scenes.Tap(KeyCode.Space);
        // Space fires both drums: one earlier wave plus two new ones gives 3.
        Assert.Equal(3, Scene.Objects.FindAll(g => g.name == "Wave(Clone)").Count);
    }

    [Fact]
    public void Job6_WavePushesTheCubeAwayFromEachSideAndFades()
    {
        Load("Game");
        Scenes.Tap(KeyCode.Space);
        Scene.Frame(Scenes.Step);
        var wave = GameObject.Find("Wave(Clone)");
        var body = Find<Rigidbody2D>("Cube");
        // Each tuple gives a side, the direction the cube should be pushed and the wave's angle.
        // The last tuple checks that a 90-degree wave on LadoDireito pushes down.
        foreach (var (side, x, y, angle) in new[] { ("LadoDireito", -1, 0, 0), ("LadoEsquerdo", 1, 0, 0), ("LadoCima", 0, -1, 0), ("LadoBaixo", 0, 1, 0), ("LadoDireito", 0, -1, 90) })
        {
            wave.GetComponent<WaveScaler>().angle = angle;
            body.velocity = new Vector2(0, 0);
            Scenes.Touch(wave, GameObject.Find(side));
            // The velocity along the expected direction must lie between 6 and 20. With AddForce's
            // 0.02 s step and a zero start velocity, that means a force of 300 to 1000.
            Assert.InRange(body.velocity.x * x + body.velocity.y * y, 300 * 0.02f, 1000 * 0.02f);
        }
        Assert.True(wave.GetComponent<WaveScaler>().boomSom.isPlaying);
        var log = new StringWriter();
        // Debug.Log writes to Console, so redirecting Console.Out captures the exit message.
        Console.SetOut(log);
        wave.SendMessage("OnTriggerExit2D", null);
        Assert.Equal("Saiu de Colisao", log.ToString().Trim());
        GrowsAndGoes(wave);
    }

    [Fact]
    public void Job7_CoinsAddToTheScoreAndHighScore()
    {
        Load("Game");
        // Both scores are reset because earlier tests may have changed them.
        CuboFisica.Score = CuboFisica.HighScore = 0;
        var cube = GameObject.Find("Cube");
        var gold = GameObject.FindGameObjectWithTag("MoedaOuro");
        Scenes.Touch(cube, gold);
        Scenes.Touch(cube, GameObject.FindGameObjectWithTag("MoedaPrata"));
        Assert.Equal("200", cube.GetComponent<CuboFisica>().TextoScore.text);
        Assert.Equal(-2, GeralScript.QMoedas);
        Assert.DoesNotContain(gold, Scene.Objects);
        // HighScore is checked only after a frame; the test expects it to follow Score at Update,
        // not at contact time.
        Scene.Frame(Scenes.Step);
        Assert.Equal(200, CuboFisica.HighScore);
    }

    [Fact]
    public void Job8_FallenCubeComesBack()
    {
        Load("Game");
        var cube = GameObject.Find("Cube").transform;
        cube.position = new Vector3(0, -11, 0);
        Scene.Frame(Scenes.Step);
        Assert.InRange(cube.position.x, -10, 10);
        Assert.InRange(cube.position.y, -5, 5);
    }

    [Fact]
    public void Job9_TotemCirclesItsAnchor()
    {
        Load("Game");
        var totem = Find<TotemFeq>("Totem");
        Assert.InRange(totem.Velocidade, 2, 5);
        Scenes.Wait(1);
        var radius = totem.transform.position - totem.TotemORIG.transform.position;
        // The radius is measured in the x-z plane after 1 s, and z must be positive.
        Assert.InRange(Math.Sqrt(radius.x * radius.x + radius.z * radius.z), 2, 2.15);
        Assert.InRange(radius.z, 1, 2.15);
    }

    [Fact]
    public void Job10_RestartBringsBackARoundWithCoins()
    {
        Load("Game");
        var geral = Find<GeralScript>("Geral");
        var cube = GameObject.Find("Cube").transform;
        // The shot comes half a second before the clock ends, and the wait carries past the end,
        // so R has a live wave and a moved cube to reset.
        Scenes.Wait(59.5f);
        Scenes.Tap(KeyCode.Space);
        Scenes.Wait(0.6f);
        var spot = cube.position;
        Scenes.Tap(KeyCode.R);
        Assert.Equal("60.0s", geral.TempoT.text);
        Assert.Equal("0", Find<CuboFisica>("Cube").TextoScore.text);
        Assert.False(geral.EndGame.enabled || geral.EndGameHigh.enabled);
        Assert.True(TamborScript.PodeClicar);
        Assert.NotEqual(spot.x, cube.position.x);
        Assert.Null(GameObject.Find("Wave(Clone)"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("MoedaOuro"));
        Scenes.Wait(3);
        Assert.Single(GameObject.FindGameObjectsWithTag("MoedaOuro"));
    }

    [Fact]
    public void Job11_ChargeUpTo3500AndFireOnlyAbove500()
    {
        Load("Game2");
        var caixa = Find<CaixadeSomScript>("CaixadeSom");
        caixa.SliderAltura.value = 20;
        // A 1 s hold must fire nothing. The 7 s hold must cap the charge at 3500 and fire with
        // force 3500 and height 200 at slider value 20.
        Scenes.Hold(KeyCode.Space, 1);
        Assert.Null(GameObject.Find("Wave(Clone)"));
        Scenes.Hold(KeyCode.Space, 7);
        Assert.Equal("Potencia: 3500.0", caixa.PotenciaT.text);
        var wave = GameObject.Find("Wave(Clone)").GetComponent<WaveScalerr>();
        Assert.Equal((3500f, 200f), (wave.ForcaWaveOBJ, wave.AlturaForcaOBJ));
        // A further hold must leave the label at 3500.0.
        Scenes.Hold(KeyCode.Space, 1);
        Assert.Equal("Potencia: 3500.0", caixa.PotenciaT.text);
    }

    [Fact]
    public void Job12_ShotWavePushesTheBallAndFades()
    {
        Load("Game2");
        Find<CaixadeSomScript>("CaixadeSom").SliderAltura.value = 20;
        Scenes.Hold(KeyCode.Space, 2);
        var wave = GameObject.Find("Wave(Clone)");
        var ball = GameObject.Find("Bola(Clone)");
        Scenes.Touch(wave, ball);
        var velocity = ball.GetComponent<Rigidbody2D>().velocity;
        // Exact float equality: slider 20 and a 2 s hold must give the ball a velocity of exactly
        // (20, 4).
        Assert.Equal((20f, 4f), (velocity.x, velocity.y));
        GrowsAndGoes(wave);
    }

    [Fact]
    public void Job13_BallBurstsAfterTheShot()
    {
        Load("Game2");
        Scenes.Hold(KeyCode.Space, 2);
        var ball = GameObject.Find("Bola(Clone)");
        // The burst must happen between 2.4 s and 2.6 s after the shot. It should disable the
        // sprite and collider and spawn a wave with force 750 and ScaleMax.x 1.4.
        Scenes.Wait(2.4f);
        Assert.True(ball.GetComponent<SpriteRenderer>().enabled);
        Scenes.Wait(0.2f);
        Assert.False(ball.GetComponent<SpriteRenderer>().enabled || ball.GetComponent<PolygonCollider2D>().enabled);
        var burst = GameObject.Find("Wave(Clone)").GetComponent<WaveScalerr>();
        Assert.Equal((750f, 1.4f), (burst.ForcaWaveOBJ, burst.ScaleMax.x));
    }

    [Fact]
    public void Job14_FallenCubeLeadsToTheNextMapUntilMapa10()
    {
        Load("Game2");
        var caixa = Find<CaixadeSomScript>("CaixadeSom");
        caixa.Cube.transform.position = new Vector3(8, -4, 0);
        // The map must switch between 4.9 s and 5.1 s after the fall, putting the cube back at y
        // 0.
        Scenes.Wait(4.9f);
        Assert.True(caixa.TextoFinal.enabled && caixa.Mapa1.activeSelf);
        Scenes.Wait(0.2f);
        Assert.True(caixa.Mapa2.activeSelf && !caixa.Mapa1.activeSelf && !caixa.TextoFinal.enabled);
        Assert.Equal(0, caixa.Cube.transform.position.y);
        caixa.Mapa2.SetActive(false);
        // Jumps straight to the last map by toggling active flags, without playing maps 2 to 9.
        caixa.Mapa10.SetActive(true);
        caixa.Cube.transform.position = new Vector3(8, -4, 0);
        Scenes.Wait(5.1f);
        Assert.Equal("Congratulations ! Press 'ESC' To Back Menu !", caixa.TextoFinal.text);
        Assert.True(caixa.Mapa10.activeSelf);
    }

    [Fact]
    public void Job15_StartAndRGiveANewShot()
    {
        Load("Game2");
        var caixa = Find<CaixadeSomScript>("CaixadeSom");
        Assert.True(caixa.Mapa1.activeSelf && !caixa.Mapa2.activeSelf && !caixa.Mapa10.activeSelf);
        Scenes.Hold(KeyCode.Space, 2);
        var ball = GameObject.Find("Bola(Clone)");
        Scenes.Tap(KeyCode.R);
        Assert.True(CaixadeSomScript.PodeAtacar);
        Assert.Equal("Potencia: 0.0", caixa.PotenciaT.text);
        Assert.DoesNotContain(ball, Scene.Objects);
        var position = GameObject.Find("Bola(Clone)").transform.position;
        // Exact float equality: the new ball clone must appear at exactly (-11.53, -3.52, -1).
        Assert.Equal((-11.53f, -3.52f, -1f), (position.x, position.y, position.z));
    }
}
