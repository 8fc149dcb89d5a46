using UnityEngine;

/// <summary>
/// Static tuning values and texts; none are instance data, so the component itself holds no state.
/// </summary>
public class ConfigManager : MonoBehaviour {

    //Config Details

    //ANGLE BOUNDARIES
    //squats
    public static readonly int squatTar = 90;
    //sideSteps
    public static readonly int sideTar = 45;
    //stepUps
    public static readonly int stepTar = 90;


    //HEAD POSITION BOUNDARIES
    //squats
    public static readonly float squatDif = 0.76f;
    //sideSteps and stepUps
    public static readonly float sideDif = 0.33f;
    //knee angle
    public static readonly float knee = 0.85f;
    //normal body position
    public static readonly float normal = 1.08f;
    //effects default and side steps
    public static readonly float headPosDiffTolerance = 0.33f;
    //effects circle exercise default starting position
    public static readonly float offsetHeadRotation = 0.15f;
    //effects circle width
    public static readonly float squatOffsetX = 0.25f;

    //KALIBRATION
    //time in seconds until calibration of head-height is finished
    public static readonly int calibrationCountdown = 5;
    //default child height, when no floor was detected
    public static readonly float calibrationDefaultHeight = 1.75f;

    //GAME-PLAY
    //move speed of obstacles towards the player (in m/s)
    public static readonly float moveSpeed = 1.5f;

    //TRAINING MESSAGES
    //message on training end, right exercise counts
    public static readonly string winMsg = "Super! Alle Übungen erfolgreich erledigt.\nBitte das Headset abnehmen.";
    //message on stop button, right exercise counts
    public static readonly string stopMsg = "Training beendet.\nBitte das Headset abnehmen.";
    //calibration message
    public static readonly string kalibMsg = "Ihre Größe wird ermittelt: Bitte den Kopf leicht nach vorne neigen und nach links und rechts bewegen.";
    //calibration message part1
    public static readonly string kalibDoneMsg1 = "Kalibration abgeschlossen, Training startet in ";
    //calibration message part2
    public static readonly string kalibDoneMsg2 = " Sekunden";
    //calibration size msg
    public static readonly string sizeMsg1 = "Sie sind ca. ";
    public static readonly string sizeMsg2 = " m groß!";

    //MENU
    //privacy policy notice + link to survey,
    public static readonly string privacyMsg1 = "Sie nehmen an der TRIMOTEP-Studie teil. Ihre Daten werden anonymisiert auf einem Zentralserver zwischengespeichert.\nNur das Studienpersonal kann über Ihren QR-Code Ihre Daten zu Ihrer Person zuordnen.";
    public static readonly string privacyMsg2 = "Mit der Verwendung dieser Software stimmen Sie der Nutzung Ihrer hochgeladenen Daten für Testzwecke zu.\nBei diesem Zugang werden Ihre Daten auf einen Entwicklungsserver hochgeladen dessen Datenschutzanforderungen nicht den Standards für Studienzwecke oder medizinische Zwecke entspricht.";
    //link to develop platform
    public static readonly string developURL = "https://develop.example";
    //link to organization behind trimotep
    public static readonly string projectURL = "https://project.example/";
    //link to data privacy terms
    public static readonly string dsgvoURL = "https://university.example/hochschule/organisation/datenschutz/";

    //Time in seconds until HUD image is switched from exercise icon to background image
    public static readonly float fShowHUDImageTime = 2f;
    //Time in seconds until switch to menu on training end
    public static readonly float fBeforeSwitch2MenuTime = 10f;
    //Logging time periode in seconds
    public static readonly float loggingFrequence = 0.05f;
    //Time to select menu buttons
    public static readonly float fButtonTriggerCountdown = 2f;
    //Color of start button in application
    public static readonly Color beginColStart = new Color(0.257f, 0.99f, 0.59f);
    //Color of stop button in application
    public static readonly Color beginColStop = new Color(0.99f, 0.50f, 0.32f);
    //Color of start button
    public static readonly Color colStart = new Color(0.257f, 0.79f, 0.49f);
    //Color of stop button
    public static readonly Color colStop = new Color(0.97f, 0.50f, 0.42f);

    //Data processing
    //length of qr-code string, that decides if it is a color or exercise qr code
    public static readonly int iColorCodeLength = 18;

    //DATA VISUALISATION / UPLOAD STATUS BARS
    public static readonly string TOP = "top";
    public static readonly string BOTTOM = "bottom";
    public static readonly string CENTER = "center";
    public static readonly string MIDDLE = "middle";
    public static readonly string LEFT = "left";
    public static readonly string RIGHT = "right";

    //Statusbars for img processing (upload status)
    public static readonly string TOPBAR = "TopBar";
    public static readonly string MIDBAR = "MidBar";
    public static readonly string BOTTOMBAR = "BottomBar";
    public static readonly string LEFTBAR = "LeftBar";
    public static readonly string RIGHTBAR = "RightBar";

}
