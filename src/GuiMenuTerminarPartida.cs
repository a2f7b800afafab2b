/*
 * Shows the end-of-run score screen as a timed sequence. Play is started as a coroutine with the
 * run's distance, diamond counts and record flags. It creates each sprite in turn, animates it in
 * and waits between steps, and creates the navigation and sharing buttons last. While Play runs,
 * Update watches for a tap and sets skipFast, which shortens every later conditional wait to
 * timeSkipFast; Update also fades the music once a navigation button is used. The Home, Hangar and
 * Missions handlers share one guard flag and end in DelayLoad, which stores the target scene in
 * the PlayerConfig singleton before loading the scene in escenaPuente.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GuiMenuTerminarPartida : MonoBehaviour
{
    /// <summary>
    /// Sound effects picked by index: 0 when the screen opens, 4 for the distance label, 3 for each
    /// new record, 1 for the gems row, 2 for the chest and 5 for button taps. The array needs at
    /// least six entries.
    /// </summary>
    public AudioClip[] audios;

    public UISprite fondoDifuminado;

    public UISprite gameOver;

    public UISprite barra1;

    public UISprite barra2;

    public UISprite barra3;

    public UISprite cohete;

    public UISprite distance;

    public UISprite newrecord;

    public UISprite newrecorddiamonds;

    /// <summary>
    /// Start replaces any inspector value with six empty slots, one per digit that
    /// ConvertIntToArray(…, 6) can produce.
    /// </summary>
    public UISprite[] numerosDistancia;

    public UISprite puntoDistancia;

    public UISprite gemas;

    public UISprite collected;

    public UISprite[] numerosCollected;

    public UISprite puntoCollected;

    public UISprite missionsCollected;

    public UISprite[] misionesCollected;

    public UISprite cofre;

    public UISprite totalCollected;

    public UISprite[] numerosTotalCollected;

    public UISprite puntoTotalCollected;

    /// <summary>
    /// Start replaces this with four slots, one for each diamond that floats out of the chest.
    /// </summary>
    public UISprite[] diamantesCofre;

    public UIButton botonHome;

    public UIButton botonRestart;

    public UIButton botonMisiones;

    public UIButton botonHangar;

    public UIButton botonFacebook;

    public UIButton botonTwitter;

    public UISprite loading;

    /// <summary>
    /// Offset of each row label from barra1's left edge and from its bar's top. Play starts it at
    /// (82, 30) and adjusts x for the collected and total rows.
    /// </summary>
    private Vector2 margenesBarra;

    /// <summary>
    /// Horizontal offset of the rightmost digit from its label, recomputed from the digit count
    /// before each number row.
    /// </summary>
    private Vector2 margenesNumeros;

    /// <summary>
    /// Screen type detected in Start. When it is iPhone3g, every sprite and button is halved in
    /// size and the layout offsets are halved or adjusted to match.
    /// </summary>
    private Pantalla plataforma;

    /// <summary>
    /// Set by the first Home, Hangar or Missions tap. It blocks the other navigation taps and
    /// Escape, and makes Update fade the music.
    /// </summary>
    private bool botonHomePulsado;

    /// <summary>
    /// Set at the start of Play. Tap-to-skip and Escape only work after this.
    /// </summary>
    private bool playing;

    /// <summary>
    /// Once set, each conditional wait in Play uses timeSkipFast instead of its normal delay. It is
    /// never cleared.
    /// </summary>
    private bool skipFast;

    private float timeSkipFast;

    private InputManager input;

    /// <summary>
    /// Keeps Escape from starting the scene change more than once.
    /// </summary>
    private bool loadingHome;

    /// <summary>
    /// Distance and diamond count kept from Play so the share buttons can put them in their
    /// messages.
    /// </summary>
    private int dist;

    private int diam;

    /// <summary>
    /// Makes the Twitter button open its page only on the first tap.
    /// </summary>
    private bool botonTwitterPulsado;

    /// <summary>
    /// Two comma-separated hashtags, escaped and sent as the hashtags parameter of the tweet page.
    /// </summary>
    private string tagsTwitter;

    /// <summary>
    /// Makes the Facebook button open its page only on the first tap.
    /// </summary>
    private bool botonFacebookPulsado;

    public GuiMenuTerminarPartida()
    {
        // Wait used for every skippable step after a tap. A full play-through then takes about 0.1
        // s per step instead of the normal delays.
        timeSkipFast = 0.1f;
        tagsTwitter = "InfinitySpace,Zaltanix";
    }

    public virtual void Start()
    {
        // The InputManager must be on the same GameObject. Update calls it every frame without a
        // null check.
        input = (InputManager)GetComponent(typeof(InputManager));
        // Detected once here and read throughout Play, so Play has to run after Start.
        plataforma = Herramientas.DetectarPantalla();
        // These digit arrays are sized to match the six-digit limit passed to ConvertIntToArray.
        numerosDistancia = new UISprite[6];
        numerosCollected = new UISprite[6];
        numerosTotalCollected = new UISprite[6];
        diamantesCofre = new UISprite[4];
    }

    public virtual void Update()
    {
        // Once a navigation button is used, the music volume drops by the frame time each frame.
        // From 1 it reaches 0 in about one second.
        if (botonHomePulsado)
        {
            Camera.main.audio.volume = Camera.main.audio.volume - Time.deltaTime;
        }
        // A tap during Play switches the rest of the sequence to the short waits. Steps already
        // waited on are not affected.
        if (!skipFast && playing && input.isPulsado())
        {
            skipFast = true;
        }
        // Escape goes home through the same scene handoff as DelayLoad, but without a fade. It is
        // ignored before Play starts, while a navigation button's load is pending, or after it has
        // already fired once.
        if (Input.GetKeyDown(KeyCode.Escape) && !loadingHome && !botonHomePulsado && playing)
        {
            loadingHome = true;
            PlayerConfig.GetInstance().escenaDestinoPuente = PlayerConfig.GetInstance().escenaHome;
            Application.LoadLevel(PlayerConfig.GetInstance().escenaPuente);
        }
    }

    public virtual IEnumerator Play(int distancia, bool newr, int diamantes, bool newrdiamantes, int totalDiamantes)
    {
        // Enables tap-to-skip and Escape in Update. dist and diam are kept for the share messages.
        playing = true;
        dist = distancia;
        diam = diamantes;
        // Full-screen dimmed backdrop behind the score, placed at z -1 so it sits behind the score
        // sprites at z -2.
        fondoDifuminado = UI.firstToolkit.addSprite("score_fondo.png", 0, 0, 0);
        Vector3 scale = fondoDifuminado.localScale;
        // The scale uses integer division, so a 960-pixel-wide screen gives 960 / 100 + 1 = 10,
        // and a 640-pixel-high screen gives 7.
        scale.x = Screen.width / 100 + 1;
        fondoDifuminado.localScale = scale;
        scale = fondoDifuminado.localScale;
        scale.y = Screen.height / 100 + 1;
        fondoDifuminado.localScale = scale;
        fondoDifuminado.position = new Vector2(-3f, 3f);
        Vector3 position = fondoDifuminado.position;
        position.z = -1;
        fondoDifuminado.position = position;
        gameOver = UI.firstToolkit.addSprite("game_over.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            gameOver.setSize(gameOver.width / 2, gameOver.height / 2);
        }
        // Top margin as a screen fraction: 0.01 normally and 0.08 on screens taller than 640
        // pixels.
        float margenSuperior = 0.01f;
        if (Screen.height > 640)
        {
            margenSuperior = 0.08f;
        }
        gameOver.positionFromTopLeft(margenSuperior, 0.5f);
        position = gameOver.position;
        // positionFromTopLeft anchors the left edge at mid-screen, so half the width is subtracted
        // to centre the title.
        position.x -= gameOver.width / 2;
        gameOver.position = position;
        // The title fades in from fully transparent over 0.3 s.
        gameOver.alphaFromTo(0.3f, 0f, 1f, Easing.Linear.easeIn);
        // Vertical gap in pixels between the title and barra1 and between consecutive bars.
        int separacion = 10;
        // Stops whatever the camera's audio source was playing, plays the opening sound and resets
        // the volume to full.
        Camera.main.audio.Stop();
        Camera.main.audio.PlayOneShot(audios[0]);
        Camera.main.audio.volume = 1f;
        // This first wait, like the one before the missions row, ignores skipFast.
        yield return new WaitForSeconds(0.1f);
        barra1 = UI.firstToolkit.addSprite("score_barra.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            barra1.setSize(barra1.width / 2, barra1.height / 2);
        }
        // Each bar starts just off one side of the screen and slides to the centre in 0.3 s:
        // barra1 from the left, barra2 from the right, barra3 from the left. Each one sits its own
        // height plus the gap below the one above it.
        barra1.position = new Vector3(-barra1.width, gameOver.position.y - gameOver.height - separacion, -2);
        barra1.positionTo(0.3f, new Vector3(Screen.width / 2 - barra1.width / 2, gameOver.position.y - gameOver.height - separacion, -2), Easing.Linear.easeIn);
        // The ad banner runs as a separate coroutine alongside the score sequence. Play does not
        // wait for it.
        StartCoroutine(Banner());
        // This skip/normal wait pattern repeats after every step. Only the normal delay changes
        // from step to step.
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        barra2 = UI.firstToolkit.addSprite("score_barra.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            barra2.setSize(barra2.width / 2, barra2.height / 2);
        }
        barra2.position = new Vector3(Screen.width, barra1.position.y - barra2.height - separacion, -2);
        barra2.positionTo(0.3f, new Vector3(Screen.width / 2 - barra1.width / 2, barra1.position.y - barra2.height - separacion, -2), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        barra3 = UI.firstToolkit.addSprite("score_barra.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            barra3.setSize(barra3.width / 2, barra3.height / 2);
        }
        barra3.position = new Vector3(-barra3.width, barra2.position.y - barra3.height - separacion, -2);
        // The centred x uses barra2's width. All three bars use the same texture, so they line up.
        barra3.positionTo(0.3f, new Vector3(Screen.width / 2 - barra2.width / 2, barra2.position.y - barra3.height - separacion, -2), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        cohete = UI.firstToolkit.addSprite("score_nave.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            cohete.setSize(cohete.width / 2, cohete.height / 2);
        }
        // The ship starts half its width left of centre at barra2's height. It then moves up to
        // barra1's row while growing from half to full size over 0.35 s.
        cohete.position = new Vector3(Screen.width / 2 - cohete.width, barra2.position.y, -2);
        cohete.positionTo(0.35f, new Vector3(Screen.width / 2, barra1.position.y + cohete.height / 6, -2), Easing.Linear.easeIn);
        cohete.scaleFromTo(0.35f, new Vector3(0.5f, 0.5f, 0.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // Label offset for the distance row. On iPhone3g it becomes (41, 15).
        margenesBarra = new Vector2(82f, 30f);
        Camera.main.audio.PlayOneShot(audios[4]);
        distance = UI.firstToolkit.addSprite("score_distance.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            distance.setSize(distance.width / 2, distance.height / 2);
            margenesBarra.x = margenesBarra.x / 2f;
            margenesBarra.y = margenesBarra.y / 2f;
        }
        // The label goes margenesBarra.x right of barra1's left edge and margenesBarra.y plus half
        // its own height below barra1's top.
        distance.position = new Vector3(margenesBarra.x + barra1.position.x, -margenesBarra.y + barra1.position.y - distance.height / 2, -2);
        distance.centerize();
        // Each label pops in, shrinking from 1.6 times to normal size in 0.25 s.
        distance.scaleFromTo(0.25f, new Vector3(1.6f, 1.6f, 1.6f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.4f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // Negative distances are shown as 0.
        if (distancia < 0)
        {
            distancia = 0;
        }
        // Splits the distance into digits, at most six. The loops below read
        // Herramientas.longitudUtilizadaArray right after this call as the number of digits to
        // draw.
        int[] digitos = Herramientas.ConvertIntToArray(distancia, 6);
        // The rightmost digit's offset grows with the digit count n as n*12 - 5*(6-n). For
        // example, 3 digits give 36 - 15 = 21, 6 digits give 72, and 1 digit gives -13. The value
        // is halved on iPhone3g.
        margenesNumeros = new Vector2(Herramientas.longitudUtilizadaArray * 12 - 5 * (6 - Herramientas.longitudUtilizadaArray), 0f);
        if (plataforma == Pantalla.iPhone3g)
        {
            margenesNumeros.x = margenesNumeros.x / 2f;
            margenesNumeros.y = margenesNumeros.y / 2f;
        }
        int anchoPunto = 0;
        // Digit 0 goes under the label, shifted right by margenesNumeros.x. Each later digit is
        // placed left of the one before, so index 0 is the rightmost digit.
        for (int i = 0; i < Herramientas.longitudUtilizadaArray; i++)
        {
            if (i == 0)
            {
                numerosDistancia[i] = UI.firstToolkit.addSprite(digitos[i] + "c.png", 0, 0, -2);
                if (plataforma == Pantalla.iPhone3g)
                {
                    numerosDistancia[i].setSize(numerosDistancia[i].width / 2, numerosDistancia[i].height / 2);
                }
                numerosDistancia[i].position = distance.position;
                position = numerosDistancia[i].position;
                position.y -= distance.height;
                numerosDistancia[i].position = position;
                position = numerosDistancia[i].position;
                position.x += margenesNumeros.x;
                numerosDistancia[i].position = position;
                continue;
            }
            // Before the fourth digit from the right, a separator sprite goes just left of digit
            // 2. Its width is stored so digit 3 can move further left to leave room for it.
            if (i == 3)
            {
                puntoDistancia = UI.firstToolkit.addSprite("punto.png", 0, 0, -2);
                if (plataforma == Pantalla.iPhone3g)
                {
                    puntoDistancia.setSize(puntoDistancia.width / 2, puntoDistancia.height / 2);
                }
                anchoPunto = (int)puntoDistancia.width;
                puntoDistancia.position = numerosDistancia[i - 1].position;
                position = puntoDistancia.position;
                position.x -= puntoDistancia.width;
                puntoDistancia.position = position;
                position = puntoDistancia.position;
                // The separator is lowered by the digit height minus its own width, so it sits
                // near the bottom of the digits rather than at their top.
                position.y -= numerosDistancia[i - 1].height - anchoPunto;
                puntoDistancia.position = position;
            }
            numerosDistancia[i] = UI.firstToolkit.addSprite(digitos[i] + "c.png", 0, 0, -2);
            if (plataforma == Pantalla.iPhone3g)
            {
                numerosDistancia[i].setSize(numerosDistancia[i].width / 2, numerosDistancia[i].height / 2);
            }
            numerosDistancia[i].position = numerosDistancia[i - 1].position;
            position = numerosDistancia[i].position;
            // The step is this digit's width plus anchoPunto. anchoPunto is non-zero only on the
            // pass that placed the separator, and the next line resets it.
            position.x -= numerosDistancia[i].width + anchoPunto;
            numerosDistancia[i].position = position;
            anchoPunto = 0;
        }
        // Once all digits are placed, each one is centred and pops in from 1.3 times its size.
        for (int i = 0; i < Herramientas.longitudUtilizadaArray; i++)
        {
            numerosDistancia[i].centerize();
            numerosDistancia[i].scaleFromTo(0.25f, new Vector3(1.3f, 1.3f, 1.3f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        }
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.35f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // The new-record badge is placed half its width left of the distance label and 2.2 of its
        // heights lower.
        if (newr)
        {
            Camera.main.audio.PlayOneShot(audios[3]);
            newrecord = UI.firstToolkit.addSprite("score_new_record.png", 0, 0, -2);
            if (plataforma == Pantalla.iPhone3g)
            {
                newrecord.setSize(newrecord.width / 2, newrecord.height / 2);
            }
            newrecord.position = distance.position;
            position = newrecord.position;
            position.x -= newrecord.width / 2;
            newrecord.position = position;
            position = newrecord.position;
            position.y -= newrecord.height * 2.2f;
            newrecord.position = position;
            newrecord.centerize();
            newrecord.scaleFromTo(0.3f, new Vector3(2f, 2f, 2f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
            if (!skipFast)
            {
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                yield return new WaitForSeconds(timeSkipFast);
            }
        }
        // This pause always runs, whether or not a record badge was shown.
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        gemas = UI.firstToolkit.addSprite("score_diamantes.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            gemas.setSize(gemas.width / 2, gemas.height / 2);
        }
        // The gems icon is centred on screen at barra2's top and grows and fades in over 0.35 s,
        // like the ship above it.
        gemas.position = new Vector3(Screen.width / 2, barra2.position.y, -2);
        gemas.centerize();
        gemas.scaleFromTo(0.35f, new Vector3(0.5f, 0.5f, 0.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        gemas.alphaFromTo(0.35f, 0.3f, 1f, Easing.Linear.easeIn);
        Camera.main.audio.PlayOneShot(audios[1]);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // Collected row label offset: 82 - 8 = 74, or 41 - 8 + 4 = 37 on iPhone3g.
        margenesBarra.x = margenesBarra.x - 8f;
        collected = UI.firstToolkit.addSprite("score_collected.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            collected.setSize(collected.width / 2, collected.height / 2);
            margenesBarra.x = margenesBarra.x + 4f;
        }
        // Same placement rule as the distance label, measured from barra2's top.
        collected.position = new Vector3(margenesBarra.x + barra1.position.x, -margenesBarra.y + barra2.position.y - collected.height / 2, -2);
        collected.centerize();
        collected.scaleFromTo(0.25f, new Vector3(1.6f, 1.6f, 1.6f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // Diamonds from this run go through the same digit layout as the distance. Only the label,
        // sprite array and separator change.
        digitos = Herramientas.ConvertIntToArray(diamantes, 6);
        margenesNumeros = new Vector2(Herramientas.longitudUtilizadaArray * 12 - 5 * (6 - Herramientas.longitudUtilizadaArray), 0f);
        if (plataforma == Pantalla.iPhone3g)
        {
            margenesNumeros.x = margenesNumeros.x / 2f;
            margenesNumeros.y = margenesNumeros.y / 2f;
        }
        anchoPunto = 0;
        for (int i = 0; i < Herramientas.longitudUtilizadaArray; i++)
        {
            if (i == 0)
            {
                numerosCollected[i] = UI.firstToolkit.addSprite(digitos[i] + "c.png", 0, 0, -2);
                if (plataforma == Pantalla.iPhone3g)
                {
                    numerosCollected[i].setSize(numerosCollected[i].width / 2, numerosCollected[i].height / 2);
                }
                numerosCollected[i].position = collected.position;
                position = numerosCollected[i].position;
                position.y -= collected.height;
                numerosCollected[i].position = position;
                position = numerosCollected[i].position;
                position.x += margenesNumeros.x;
                numerosCollected[i].position = position;
                continue;
            }
            if (i == 3)
            {
                puntoCollected = UI.firstToolkit.addSprite("punto.png", 0, 0, -2);
                if (plataforma == Pantalla.iPhone3g)
                {
                    puntoCollected.setSize(puntoCollected.width / 2, puntoCollected.height / 2);
                }
                anchoPunto = (int)puntoCollected.width;
                puntoCollected.position = numerosCollected[i - 1].position;
                position = puntoCollected.position;
                position.x -= puntoCollected.width;
                puntoCollected.position = position;
                position = puntoCollected.position;
                position.y -= numerosCollected[i - 1].height - anchoPunto;
                puntoCollected.position = position;
            }
            numerosCollected[i] = UI.firstToolkit.addSprite(digitos[i] + "c.png", 0, 0, -2);
            if (plataforma == Pantalla.iPhone3g)
            {
                numerosCollected[i].setSize(numerosCollected[i].width / 2, numerosCollected[i].height / 2);
            }
            numerosCollected[i].position = numerosCollected[i - 1].position;
            position = numerosCollected[i].position;
            position.x -= numerosCollected[i].width + anchoPunto;
            numerosCollected[i].position = position;
            anchoPunto = 0;
        }
        for (int i = 0; i < Herramientas.longitudUtilizadaArray; i++)
        {
            numerosCollected[i].centerize();
            numerosCollected[i].scaleFromTo(0.25f, new Vector3(1.3f, 1.3f, 1.3f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        }
        // This short wait before the missions row ignores skipFast.
        yield return new WaitForSeconds(0.1f);
        missionsCollected = UI.firstToolkit.addSprite("score_missions.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            missionsCollected.setSize(missionsCollected.width / 2, missionsCollected.height / 2);
        }
        // The missions label is moved left by its width plus 48, divided by 1.8, and down 4.3 of
        // its heights from the collected label.
        int anchoMisiones = (int)(missionsCollected.width + 48);
        missionsCollected.position = collected.position;
        position = missionsCollected.position;
        position.x -= anchoMisiones / 1.8f;
        missionsCollected.position = position;
        position = missionsCollected.position;
        position.y -= missionsCollected.height * 4.3f;
        missionsCollected.position = position;
        missionsCollected.centerize();
        missionsCollected.scaleFromTo(0.25f, new Vector3(1.6f, 1.6f, 1.6f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        // The mission diamond total is drawn with the shared number helper, starting from a point
        // inside the missions label at 12 by 12 digit cells. It returns an array that can hold
        // unused slots.
        misionesCollected = Herramientas.PrintNumerosFacil(MisionesConfig.GetInstance().GetCantidadDiamantesMisionesInGame().ToString(), (int)(missionsCollected.position.x + missionsCollected.width / 1.3f), (int)(missionsCollected.position.y + missionsCollected.height / 1.7f), 12, 12, -1, string.Empty, UI.firstToolkit);
        int indice = 0;
        // Animates the mission digits up to the first empty slot, so unused trailing entries are
        // skipped.
        while (indice < misionesCollected.Length)
        {
            if (misionesCollected[indice] == null)
            {
                break;
            }
            misionesCollected[indice].centerize();
            misionesCollected[indice].scaleFromTo(0.25f, new Vector3(1.3f, 1.3f, 1.3f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
            indice++;
        }
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // The second new-record badge uses the same offsets as the first, relative to the
        // collected label.
        if (newrdiamantes)
        {
            Camera.main.audio.PlayOneShot(audios[3]);
            newrecorddiamonds = UI.firstToolkit.addSprite("score_new_record.png", 0, 0, -2);
            if (plataforma == Pantalla.iPhone3g)
            {
                newrecorddiamonds.setSize(newrecorddiamonds.width / 2, newrecorddiamonds.height / 2);
            }
            newrecorddiamonds.position = collected.position;
            position = newrecorddiamonds.position;
            position.x -= newrecorddiamonds.width / 2;
            newrecorddiamonds.position = position;
            position = newrecorddiamonds.position;
            position.y -= newrecorddiamonds.height * 2.2f;
            newrecorddiamonds.position = position;
            newrecorddiamonds.centerize();
            newrecorddiamonds.scaleFromTo(0.3f, new Vector3(2f, 2f, 2f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
            if (!skipFast)
            {
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                yield return new WaitForSeconds(timeSkipFast);
            }
        }
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        Camera.main.audio.PlayOneShot(audios[2]);
        cofre = UI.firstToolkit.addSprite("score_cofre_diamantes.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            cofre.setSize(cofre.width / 2, cofre.height / 2);
        }
        // The chest is centred on screen slightly above barra3's top and grows and fades in over
        // 0.35 s.
        cofre.position = new Vector3(Screen.width / 2, barra3.position.y + cofre.height / 6, -2);
        cofre.centerize();
        cofre.scaleFromTo(0.35f, new Vector3(0.5f, 0.5f, 0.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        cofre.alphaFromTo(0.35f, 0.3f, 1f, Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // Four diamond sprites start at fixed offsets around the chest. Each one fades from 0.6 to
        // 0 while moving 60 units lower in y, over 1.25, 1.65, 2.15 and 1.35 s. The last one
        // appears after the total label, so they overlap the rest of the sequence.
        diamantesCofre[0] = UI.firstToolkit.addSprite("diamante.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            diamantesCofre[0].setSize(diamantesCofre[0].width / 2, diamantesCofre[0].height / 2);
        }
        diamantesCofre[0].position = cofre.position;
        position = diamantesCofre[0].position;
        position.x -= 30f;
        diamantesCofre[0].position = position;
        position = diamantesCofre[0].position;
        position.y += cofre.height / 3;
        diamantesCofre[0].position = position;
        diamantesCofre[0].alphaFromTo(1.25f, 0.6f, 0f, Easing.Linear.easeIn);
        diamantesCofre[0].positionTo(1.25f, new Vector3(diamantesCofre[0].position.x, diamantesCofre[0].position.y - 60, -2), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        diamantesCofre[1] = UI.firstToolkit.addSprite("diamante.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            diamantesCofre[1].setSize(diamantesCofre[1].width / 2, diamantesCofre[1].height / 2);
        }
        diamantesCofre[1].position = cofre.position;
        position = diamantesCofre[1].position;
        position.x -= 70f;
        diamantesCofre[1].position = position;
        position = diamantesCofre[1].position;
        position.y += cofre.height / 2.5f;
        diamantesCofre[1].position = position;
        diamantesCofre[1].alphaFromTo(1.65f, 0.6f, 0f, Easing.Linear.easeIn);
        diamantesCofre[1].positionTo(1.65f, new Vector3(diamantesCofre[1].position.x, diamantesCofre[1].position.y - 60, -2), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        diamantesCofre[2] = UI.firstToolkit.addSprite("diamante.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            diamantesCofre[2].setSize(diamantesCofre[2].width / 2, diamantesCofre[2].height / 2);
        }
        diamantesCofre[2].position = cofre.position;
        position = diamantesCofre[2].position;
        position.x += 20f;
        diamantesCofre[2].position = position;
        position = diamantesCofre[2].position;
        position.y += cofre.height / 3.5f;
        diamantesCofre[2].position = position;
        diamantesCofre[2].alphaFromTo(2.15f, 0.6f, 0f, Easing.Linear.easeIn);
        diamantesCofre[2].positionTo(2.15f, new Vector3(diamantesCofre[2].position.x, diamantesCofre[2].position.y - 60, -2), Easing.Linear.easeIn);
        // Total row label offset: 74 - 38 = 36, or 37 - 38 + 19 = 18 on iPhone3g.
        margenesBarra.x = margenesBarra.x - 38f;
        totalCollected = UI.firstToolkit.addSprite("score_total_collected.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            totalCollected.setSize(totalCollected.width / 2, totalCollected.height / 2);
            margenesBarra.x = margenesBarra.x + 19f;
        }
        // Same placement rule as the other labels, measured from barra3's top.
        totalCollected.position = new Vector3(margenesBarra.x + barra1.position.x, -margenesBarra.y + barra3.position.y - totalCollected.height / 2, -2);
        totalCollected.centerize();
        totalCollected.scaleFromTo(0.25f, new Vector3(1.6f, 1.6f, 1.6f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        diamantesCofre[3] = UI.firstToolkit.addSprite("diamante.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g)
        {
            diamantesCofre[3].setSize(diamantesCofre[3].width / 2, diamantesCofre[3].height / 2);
        }
        diamantesCofre[3].position = cofre.position;
        position = diamantesCofre[3].position;
        position.y += cofre.height / 2.6f;
        diamantesCofre[3].position = position;
        diamantesCofre[3].alphaFromTo(1.35f, 0.6f, 0f, Easing.Linear.easeIn);
        diamantesCofre[3].positionTo(1.35f, new Vector3(diamantesCofre[3].position.x, diamantesCofre[3].position.y - 60, -2), Easing.Linear.easeIn);
        // The lifetime diamond total uses the same digit layout as the other two number rows.
        digitos = Herramientas.ConvertIntToArray(totalDiamantes, 6);
        margenesNumeros = new Vector2(Herramientas.longitudUtilizadaArray * 12 - 5 * (6 - Herramientas.longitudUtilizadaArray), 0f);
        if (plataforma == Pantalla.iPhone3g)
        {
            margenesNumeros.x = margenesNumeros.x / 2f;
            margenesNumeros.y = margenesNumeros.y / 2f;
        }
        anchoPunto = 0;
        for (int i = 0; i < Herramientas.longitudUtilizadaArray; i++)
        {
            if (i == 0)
            {
                numerosTotalCollected[i] = UI.firstToolkit.addSprite(digitos[i] + "c.png", 0, 0, -2);
                if (plataforma == Pantalla.iPhone3g)
                {
                    numerosTotalCollected[i].setSize(numerosTotalCollected[i].width / 2, numerosTotalCollected[i].height / 2);
                }
                numerosTotalCollected[i].position = totalCollected.position;
                position = numerosTotalCollected[i].position;
                position.y -= totalCollected.height;
                numerosTotalCollected[i].position = position;
                position = numerosTotalCollected[i].position;
                position.x += margenesNumeros.x;
                numerosTotalCollected[i].position = position;
                continue;
            }
            if (i == 3)
            {
                puntoTotalCollected = UI.firstToolkit.addSprite("punto.png", 0, 0, -2);
                if (plataforma == Pantalla.iPhone3g)
                {
                    puntoTotalCollected.setSize(puntoTotalCollected.width / 2, puntoTotalCollected.height / 2);
                }
                anchoPunto = (int)puntoTotalCollected.width;
                puntoTotalCollected.position = numerosTotalCollected[i - 1].position;
                position = puntoTotalCollected.position;
                position.x -= puntoTotalCollected.width;
                puntoTotalCollected.position = position;
                position = puntoTotalCollected.position;
                position.y -= numerosTotalCollected[i - 1].height - anchoPunto;
                puntoTotalCollected.position = position;
            }
            numerosTotalCollected[i] = UI.firstToolkit.addSprite(digitos[i] + "c.png", 0, 0, -2);
            if (plataforma == Pantalla.iPhone3g)
            {
                numerosTotalCollected[i].setSize(numerosTotalCollected[i].width / 2, numerosTotalCollected[i].height / 2);
            }
            numerosTotalCollected[i].position = numerosTotalCollected[i - 1].position;
            position = numerosTotalCollected[i].position;
            position.x -= numerosTotalCollected[i].width + anchoPunto;
            numerosTotalCollected[i].position = position;
            anchoPunto = 0;
        }
        for (int i = 0; i < Herramientas.longitudUtilizadaArray; i++)
        {
            numerosTotalCollected[i].centerize();
            numerosTotalCollected[i].scaleFromTo(0.25f, new Vector3(1.3f, 1.3f, 1.3f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        }
        if (!skipFast)
        {
            yield return new WaitForSeconds(0.4f);
        }
        else
        {
            yield return new WaitForSeconds(timeSkipFast);
        }
        // The buttons are created only at the end of the sequence, so none of the navigation or
        // share handlers can fire earlier.
        botonHome = UIButton.create("score_boton_home.png", "score_boton_home.png", 0, 2);
        if (plataforma == Pantalla.iPhone3g)
        {
            botonHome.setSize(botonHome.width / 2, botonHome.height / 2);
        }
        position = botonHome.position;
        position.z = -5;
        botonHome.position = position;
        // Home sits 75% down the screen and 5% in from the left. Restart mirrors it on the right.
        botonHome.positionFromTopLeft(0.75f, 0.05f);
        botonHome.centerize();
        botonHome.alphaFromTo(1f, 0.2f, 1f, Easing.Linear.easeIn);
        botonHome.scaleFromTo(0.35f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        // The handlers are attached to touch-down, so they fire as soon as the finger lands.
        botonHome.onTouchDown += OnButtonHomeEnter;
        botonRestart = UIButton.create("score_boton_restart.png", "score_boton_restart.png", 0, 0);
        if (plataforma == Pantalla.iPhone3g)
        {
            botonRestart.setSize(botonRestart.width / 2, botonRestart.height / 2);
        }
        position = botonRestart.position;
        position.z = -5;
        botonRestart.position = position;
        botonRestart.positionFromTopRight(0.75f, 0.05f);
        botonRestart.centerize();
        botonRestart.alphaFromTo(1f, 0.2f, 1f, Easing.Linear.easeIn);
        botonRestart.scaleFromTo(0.35f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        botonRestart.onTouchDown += OnButtonRestartEnter;
        botonFacebook = UIButton.create("facebook.png", "facebook.png", 0, 0);
        if (plataforma == Pantalla.iPhone3g)
        {
            botonFacebook.setSize(botonFacebook.width / 2, botonFacebook.height / 2);
        }
        // The Facebook button goes near the top-left. Twitter takes its position and then moves
        // left by 1.35 of its own height.
        botonFacebook.positionFromTopLeft(0.05f, 0.135f);
        position = botonFacebook.position;
        position.z = -5;
        botonFacebook.position = position;
        botonFacebook.onTouchDown += OnBotonFacebookEnter;
        botonTwitter = UIButton.create("twitter.png", "twitter.png", 0, 0);
        if (plataforma == Pantalla.iPhone3g)
        {
            botonTwitter.setSize(botonTwitter.width / 2, botonTwitter.height / 2);
        }
        botonTwitter.position = botonFacebook.position;
        position = botonTwitter.position;
        position.x -= botonTwitter.height * 1.35f;
        botonTwitter.position = position;
        botonTwitter.onTouchDown += OnBotonTwitterEnter;
        botonHangar = UIButton.create("boton_hangar.png", "boton_hangar.png", 0, 0);
        // The button is centred before it is resized, and then placed 1.45 of its heights higher
        // in y than Home.
        botonHangar.centerize();
        if (plataforma == Pantalla.iPhone3g)
        {
            botonHangar.setSize(botonHangar.width / 2, botonHangar.height / 2);
        }
        botonHangar.onTouchDown += OnButtonHangarEnter;
        botonHangar.position = botonHome.position;
        position = botonHangar.position;
        position.y += botonHangar.height * 1.45f;
        botonHangar.position = position;
        botonHangar.alphaFromTo(1f, 0.2f, 1f, Easing.Linear.easeIn);
        botonHangar.scaleFromTo(0.35f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
        botonMisiones = UIButton.create("boton_misiones.png", "boton_misiones.png", 0, 0);
        botonMisiones.centerize();
        if (plataforma == Pantalla.iPhone3g)
        {
            botonMisiones.setSize(botonMisiones.width / 2, botonMisiones.height / 2);
        }
        botonMisiones.onTouchDown += OnButtonMisionesEnter;
        // Missions takes Restart's position and moves 1.45 of its heights higher in y, mirroring
        // Hangar on the left.
        botonMisiones.position = botonRestart.position;
        position = botonMisiones.position;
        position.y += botonMisiones.height * 1.45f;
        botonMisiones.position = position;
        botonMisiones.alphaFromTo(1f, 0.2f, 1f, Easing.Linear.easeIn);
        botonMisiones.scaleFromTo(0.35f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
    }

    /// <summary>
    /// Only players without the purchase see the ad. The banner is shown at the bottom centre for
    /// 10 s, hidden, and after 1 s more a new ad is requested.
    /// </summary>
    private IEnumerator Banner()
    {
        if (!PlayerConfig.GetInstance().GetAppComprada())
        {
            AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
            yield return new WaitForSeconds(10f);
            AdMobAndroid.hideBanner(true);
            yield return new WaitForSeconds(1f);
            AdMobAndroid.refreshAd();
        }
    }

    /// <summary>
    /// Plays the tap sound and reloads the current level directly, which restarts the game. It does
    /// not check or set botonHomePulsado.
    /// </summary>
    private void OnButtonRestartEnter(UIButton sender)
    {
        Camera.main.audio.PlayOneShot(audios[5]);
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Home, Hangar and Missions share this handler body and differ only in the target scene. The
    /// first tap of any of them sets the flag, and all later taps are ignored.
    /// </summary>
    private void OnButtonHomeEnter(UIButton sender)
    {
        if (!botonHomePulsado)
        {
            Camera.main.audio.PlayOneShot(audios[5]);
            botonHomePulsado = true;
            // A black copy of the backdrop texture, scaled 20 times and moved by (-20, +20), fades
            // in over 0.5 s to cover the screen.
            UISprite fundido = UI.firstToolkit.addSprite("score_fondo.png", 0, 0, -5);
            // All six buttons are hidden at once, so no other action can start during the
            // transition.
            botonHome.hidden = true;
            botonRestart.hidden = true;
            botonFacebook.hidden = true;
            botonTwitter.hidden = true;
            botonMisiones.hidden = true;
            botonHangar.hidden = true;
            fundido.color = Color.black;
            fundido.localScale = new Vector3(20f, 20f, 1f);
            fundido.alphaFromTo(0.5f, 0f, 1f, Easing.Linear.easeIn);
            Vector3 position = fundido.position;
            position.x -= 20;
            fundido.position = position;
            position = fundido.position;
            position.y += 20;
            fundido.position = position;
            // The backdrop moves to the fade's depth of -5. The loading sprite is created at -6,
            // in a layer of its own.
            position = fondoDifuminado.position;
            position.z = -5;
            fondoDifuminado.position = position;
            loading = UI.firstToolkit.addSprite("en_loading.png", 0, 0, -6);
            if (plataforma == Pantalla.iPhone3g)
            {
                loading.setSize(loading.width / 2, loading.height / 2);
            }
            loading.positionCenter();
            // The scene change waits 0.2 s in DelayLoad while the fade and the music fade in
            // Update run.
            StartCoroutine(DelayLoad(PlayerConfig.GetInstance().escenaHome));
        }
    }

    /// <summary>
    /// Same transition as Home, with the hangar scene as the target.
    /// </summary>
    private void OnButtonHangarEnter(UIButton sender)
    {
        if (!botonHomePulsado)
        {
            Camera.main.audio.PlayOneShot(audios[5]);
            botonHomePulsado = true;
            UISprite fundido = UI.firstToolkit.addSprite("score_fondo.png", 0, 0, -5);
            botonHome.hidden = true;
            botonRestart.hidden = true;
            botonFacebook.hidden = true;
            botonTwitter.hidden = true;
            botonMisiones.hidden = true;
            botonHangar.hidden = true;
            fundido.color = Color.black;
            fundido.localScale = new Vector3(20f, 20f, 1f);
            fundido.alphaFromTo(0.5f, 0f, 1f, Easing.Linear.easeIn);
            Vector3 position = fundido.position;
            position.x -= 20;
            fundido.position = position;
            position = fundido.position;
            position.y += 20;
            fundido.position = position;
            position = fondoDifuminado.position;
            position.z = -5;
            fondoDifuminado.position = position;
            loading = UI.firstToolkit.addSprite("en_loading.png", 0, 0, -6);
            if (plataforma == Pantalla.iPhone3g)
            {
                loading.setSize(loading.width / 2, loading.height / 2);
            }
            loading.positionCenter();
            StartCoroutine(DelayLoad(PlayerConfig.GetInstance().escenaHangar));
        }
    }

    /// <summary>
    /// Same transition as Home, with the missions scene as the target.
    /// </summary>
    private void OnButtonMisionesEnter(UIButton sender)
    {
        if (!botonHomePulsado)
        {
            Camera.main.audio.PlayOneShot(audios[5]);
            botonHomePulsado = true;
            UISprite fundido = UI.firstToolkit.addSprite("score_fondo.png", 0, 0, -5);
            botonHome.hidden = true;
            botonRestart.hidden = true;
            botonFacebook.hidden = true;
            botonTwitter.hidden = true;
            botonMisiones.hidden = true;
            botonHangar.hidden = true;
            fundido.color = Color.black;
            fundido.localScale = new Vector3(20f, 20f, 1f);
            fundido.alphaFromTo(0.5f, 0f, 1f, Easing.Linear.easeIn);
            Vector3 position = fundido.position;
            position.x -= 20;
            fundido.position = position;
            position = fundido.position;
            position.y += 20;
            fundido.position = position;
            position = fondoDifuminado.position;
            position.z = -5;
            fondoDifuminado.position = position;
            loading = UI.firstToolkit.addSprite("en_loading.png", 0, 0, -6);
            if (plataforma == Pantalla.iPhone3g)
            {
                loading.setSize(loading.width / 2, loading.height / 2);
            }
            loading.positionCenter();
            StartCoroutine(DelayLoad(PlayerConfig.GetInstance().escenaMisiones));
        }
    }

    /// <summary>
    /// Writes the target scene into the shared PlayerConfig singleton and then loads the scene in
    /// escenaPuente. Escape in Update uses the same two steps.
    /// </summary>
    private IEnumerator DelayLoad(int escena)
    {
        yield return new WaitForSeconds(0.2f);
        PlayerConfig.GetInstance().escenaDestinoPuente = escena;
        Application.LoadLevel(PlayerConfig.GetInstance().escenaPuente);
    }

    /// <summary>
    /// Builds the tweet page address from the stored distance and diamond values, the hashtag list
    /// and a link. Each value is escaped so spaces and separators survive in the query string. The
    /// page opens only on the first tap.
    /// </summary>
    private void OnBotonTwitterEnter(UIButton sender)
    {
        if (!botonTwitterPulsado)
        {
            string mensaje = "Playing Infinity Space! : Distance " + dist + " | Diamonds " + diam;
            string url = "http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(mensaje) + "&hashtags=" + WWW.EscapeURL(tagsTwitter) + "&url=" + WWW.EscapeURL("http://www.zaltanix.com");
            botonTwitterPulsado = true;
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// Builds a Facebook feed dialog address whose message parameters are each escaped and joined
    /// with '&amp;'. The message text uses the same score values as the Twitter button. The page
    /// opens only on the first tap.
    /// </summary>
    private void OnBotonFacebookEnter(UIButton sender)
    {
        if (!botonFacebookPulsado)
        {
            string mensaje = "Playing Infinity Space! : Distance " + dist + " | Diamonds " + diam;
            string url = "http://www.facebook.com/dialog/feed?";
            url += "app_id=YOUR_FACEBOOK_APP_ID&";
            url += "link=" + WWW.EscapeURL("https://itunes.apple.com/us/app/infinity-space/idYOUR_APP_STORE_ID") + "&";
            url += "picture=" + WWW.EscapeURL("http://zaltanix.com/wp-content/uploads/2013/02/INFINITY_SPACE_MENU.png") + "&";
            url += "name=" + WWW.EscapeURL("Playing Infinity Space") + "&";
            url += "caption=" + WWW.EscapeURL("Infinity Space") + "&";
            url += "description=" + WWW.EscapeURL(mensaje) + "&";
            url += "redirect_uri=" + WWW.EscapeURL("https://www.facebook.com/Infinityspacegame");
            botonFacebookPulsado = true;
            Application.OpenURL(url);
        }
    }
}
