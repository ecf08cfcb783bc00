namespace NORDEREN.Perseo2.PerseoGui.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORDEREN.Perseo2.PerseoGui.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap _404 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("404", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap iconEdit {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("iconEdit", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap logo {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("logo", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap rfidIlus {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("rfidIlus", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap update {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("update", resourceCulture)));
            }
        }

        internal static string AccionDEVICE {
            get {
                return ResourceManager.GetString("AccionDEVICE", resourceCulture);
            }
        }

        internal static string AccionDMX {
            get {
                return ResourceManager.GetString("AccionDMX", resourceCulture);
            }
        }

        internal static string AccionIR {
            get {
                return ResourceManager.GetString("AccionIR", resourceCulture);
            }
        }

        internal static string AccionJUMP {
            get {
                return ResourceManager.GetString("AccionJUMP", resourceCulture);
            }
        }

        internal static string AccionRF {
            get {
                return ResourceManager.GetString("AccionRF", resourceCulture);
            }
        }

        internal static string AccionSOUND {
            get {
                return ResourceManager.GetString("AccionSOUND", resourceCulture);
            }
        }

        internal static string AccionSPEECH {
            get {
                return ResourceManager.GetString("AccionSPEECH", resourceCulture);
            }
        }

        internal static string AccionSPEECHRECOGNITION {
            get {
                return ResourceManager.GetString("AccionSPEECHRECOGNITION", resourceCulture);
            }
        }

        internal static string AccionVLC {
            get {
                return ResourceManager.GetString("AccionVLC", resourceCulture);
            }
        }

        internal static string AccionWAIT {
            get {
                return ResourceManager.GetString("AccionWAIT", resourceCulture);
            }
        }

        internal static string AdjustBlackBars {
            get {
                return ResourceManager.GetString("AdjustBlackBars", resourceCulture);
            }
        }

        internal static string AdjustStretch {
            get {
                return ResourceManager.GetString("AdjustStretch", resourceCulture);
            }
        }

        internal static string AdjustZoomCrop {
            get {
                return ResourceManager.GetString("AdjustZoomCrop", resourceCulture);
            }
        }

        internal static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }

        internal static string categoryDefaultValue {
            get {
                return ResourceManager.GetString("categoryDefaultValue", resourceCulture);
            }
        }

        internal static string Cell {
            get {
                return ResourceManager.GetString("Cell", resourceCulture);
            }
        }

        internal static string DefaultLang {
            get {
                return ResourceManager.GetString("DefaultLang", resourceCulture);
            }
        }

        internal static string DMXAudioModePeaks {
            get {
                return ResourceManager.GetString("DMXAudioModePeaks", resourceCulture);
            }
        }

        internal static string DMXAudioModeRandom {
            get {
                return ResourceManager.GetString("DMXAudioModeRandom", resourceCulture);
            }
        }

        internal static string DMXAudioModeVUMeter {
            get {
                return ResourceManager.GetString("DMXAudioModeVUMeter", resourceCulture);
            }
        }

        internal static string DMXAudioModeWhite {
            get {
                return ResourceManager.GetString("DMXAudioModeWhite", resourceCulture);
            }
        }

        internal static string DMXDeviceAll {
            get {
                return ResourceManager.GetString("DMXDeviceAll", resourceCulture);
            }
        }

        internal static string EverythingOK {
            get {
                return ResourceManager.GetString("EverythingOK", resourceCulture);
            }
        }

        internal static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }

        internal static string FilesMissing {
            get {
                return ResourceManager.GetString("FilesMissing", resourceCulture);
            }
        }

        internal static string FiltroExportar {
            get {
                return ResourceManager.GetString("FiltroExportar", resourceCulture);
            }
        }

        internal static string FiltroImagenes {
            get {
                return ResourceManager.GetString("FiltroImagenes", resourceCulture);
            }
        }

        internal static string FiltroImagenesMsg {
            get {
                return ResourceManager.GetString("FiltroImagenesMsg", resourceCulture);
            }
        }

        internal static string FiltroMultimedia {
            get {
                return ResourceManager.GetString("FiltroMultimedia", resourceCulture);
            }
        }

        internal static string FiltroMultimediaMsg {
            get {
                return ResourceManager.GetString("FiltroMultimediaMsg", resourceCulture);
            }
        }

        internal static string FiltroSonido {
            get {
                return ResourceManager.GetString("FiltroSonido", resourceCulture);
            }
        }

        internal static string FiltroSonidoMsg {
            get {
                return ResourceManager.GetString("FiltroSonidoMsg", resourceCulture);
            }
        }

        internal static string Infinity {
            get {
                return ResourceManager.GetString("Infinity", resourceCulture);
            }
        }

        internal static string LabelProximity {
            get {
                return ResourceManager.GetString("LabelProximity", resourceCulture);
            }
        }

        internal static string LicRestrictBody {
            get {
                return ResourceManager.GetString("LicRestrictBody", resourceCulture);
            }
        }

        internal static string LicRestrictTitle {
            get {
                return ResourceManager.GetString("LicRestrictTitle", resourceCulture);
            }
        }

        internal static string ListenCommand {
            get {
                return ResourceManager.GetString("ListenCommand", resourceCulture);
            }
        }

        internal static string MsgBoxAddTabFromFiles {
            get {
                return ResourceManager.GetString("MsgBoxAddTabFromFiles", resourceCulture);
            }
        }

        internal static string MsgBoxBorrarEscena {
            get {
                return ResourceManager.GetString("MsgBoxBorrarEscena", resourceCulture);
            }
        }

        internal static string MsgBoxCambios {
            get {
                return ResourceManager.GetString("MsgBoxCambios", resourceCulture);
            }
        }

        internal static string MsgBoxErrorExportar {
            get {
                return ResourceManager.GetString("MsgBoxErrorExportar", resourceCulture);
            }
        }

        internal static string MsgBoxErrorGrabarIR {
            get {
                return ResourceManager.GetString("MsgBoxErrorGrabarIR", resourceCulture);
            }
        }

        internal static string MsgBoxErrorImportar {
            get {
                return ResourceManager.GetString("MsgBoxErrorImportar", resourceCulture);
            }
        }

        internal static string MsgBoxErrorNoDriver {
            get {
                return ResourceManager.GetString("MsgBoxErrorNoDriver", resourceCulture);
            }
        }

        internal static string MsgBoxErrorURL {
            get {
                return ResourceManager.GetString("MsgBoxErrorURL", resourceCulture);
            }
        }

        internal static string MsgBoxExistingRFDevice {
            get {
                return ResourceManager.GetString("MsgBoxExistingRFDevice", resourceCulture);
            }
        }

        internal static string MsgBoxImportar {
            get {
                return ResourceManager.GetString("MsgBoxImportar", resourceCulture);
            }
        }

        internal static string MsgBoxMandoNoConectado {
            get {
                return ResourceManager.GetString("MsgBoxMandoNoConectado", resourceCulture);
            }
        }

        internal static string MsgBoxNoMasAcciones {
            get {
                return ResourceManager.GetString("MsgBoxNoMasAcciones", resourceCulture);
            }
        }

        internal static string msgEmptyCategory {
            get {
                return ResourceManager.GetString("msgEmptyCategory", resourceCulture);
            }
        }

        internal static string MsgProximityError {
            get {
                return ResourceManager.GetString("MsgProximityError", resourceCulture);
            }
        }

        internal static string MsgProximityException {
            get {
                return ResourceManager.GetString("MsgProximityException", resourceCulture);
            }
        }

        internal static string MsgProximityOtherID {
            get {
                return ResourceManager.GetString("MsgProximityOtherID", resourceCulture);
            }
        }

        internal static string MsgProximityOverwrite {
            get {
                return ResourceManager.GetString("MsgProximityOverwrite", resourceCulture);
            }
        }

        internal static string MsgProximitySpecial {
            get {
                return ResourceManager.GetString("MsgProximitySpecial", resourceCulture);
            }
        }

        internal static string MsgProximityTitle {
            get {
                return ResourceManager.GetString("MsgProximityTitle", resourceCulture);
            }
        }

        internal static string MsgProximityWritten {
            get {
                return ResourceManager.GetString("MsgProximityWritten", resourceCulture);
            }
        }

        internal static string MultimediaImage {
            get {
                return ResourceManager.GetString("MultimediaImage", resourceCulture);
            }
        }

        internal static string MultimediaSlideshow {
            get {
                return ResourceManager.GetString("MultimediaSlideshow", resourceCulture);
            }
        }

        internal static string MultimediaVideoFile {
            get {
                return ResourceManager.GetString("MultimediaVideoFile", resourceCulture);
            }
        }

        internal static string MultimediaVideoYoutube {
            get {
                return ResourceManager.GetString("MultimediaVideoYoutube", resourceCulture);
            }
        }

        internal static string MultimediaWeb {
            get {
                return ResourceManager.GetString("MultimediaWeb", resourceCulture);
            }
        }

        internal static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }

        internal static string NoFilesMissing {
            get {
                return ResourceManager.GetString("NoFilesMissing", resourceCulture);
            }
        }

        internal static string Scene {
            get {
                return ResourceManager.GetString("Scene", resourceCulture);
            }
        }

        internal static string SceneCopy {
            get {
                return ResourceManager.GetString("SceneCopy", resourceCulture);
            }
        }

        internal static string ScreenAll {
            get {
                return ResourceManager.GetString("ScreenAll", resourceCulture);
            }
        }

        internal static string ScreenLeft {
            get {
                return ResourceManager.GetString("ScreenLeft", resourceCulture);
            }
        }

        internal static string ScreenPrimary {
            get {
                return ResourceManager.GetString("ScreenPrimary", resourceCulture);
            }
        }

        internal static string ScreenRight {
            get {
                return ResourceManager.GetString("ScreenRight", resourceCulture);
            }
        }

        internal static string ScreenSecondary {
            get {
                return ResourceManager.GetString("ScreenSecondary", resourceCulture);
            }
        }

        internal static string SleepCommand {
            get {
                return ResourceManager.GetString("SleepCommand", resourceCulture);
            }
        }

        internal static string SlideSeconds {
            get {
                return ResourceManager.GetString("SlideSeconds", resourceCulture);
            }
        }

        internal static string StopCommand {
            get {
                return ResourceManager.GetString("StopCommand", resourceCulture);
            }
        }

        internal static string textOk {
            get {
                return ResourceManager.GetString("textOk", resourceCulture);
            }
        }

        internal static string ToolTipCat {
            get {
                return ResourceManager.GetString("ToolTipCat", resourceCulture);
            }
        }

        internal static string ToolTipChangeName {
            get {
                return ResourceManager.GetString("ToolTipChangeName", resourceCulture);
            }
        }

        internal static string ToolTipEdit {
            get {
                return ResourceManager.GetString("ToolTipEdit", resourceCulture);
            }
        }

        internal static string ToolTipGoDown {
            get {
                return ResourceManager.GetString("ToolTipGoDown", resourceCulture);
            }
        }

        internal static string ToolTipGoUp {
            get {
                return ResourceManager.GetString("ToolTipGoUp", resourceCulture);
            }
        }

        internal static string ToolTipHome {
            get {
                return ResourceManager.GetString("ToolTipHome", resourceCulture);
            }
        }

        internal static string ToolTipNext {
            get {
                return ResourceManager.GetString("ToolTipNext", resourceCulture);
            }
        }

        internal static string ToolTipPerv {
            get {
                return ResourceManager.GetString("ToolTipPerv", resourceCulture);
            }
        }

        internal static string ToolTipProximity {
            get {
                return ResourceManager.GetString("ToolTipProximity", resourceCulture);
            }
        }

        internal static string ToolTipRemove {
            get {
                return ResourceManager.GetString("ToolTipRemove", resourceCulture);
            }
        }

        internal static string ToolTipStop {
            get {
                return ResourceManager.GetString("ToolTipStop", resourceCulture);
            }
        }

        internal static string ToolTipVolumeDown {
            get {
                return ResourceManager.GetString("ToolTipVolumeDown", resourceCulture);
            }
        }

        internal static string ToolTipVolumeUp {
            get {
                return ResourceManager.GetString("ToolTipVolumeUp", resourceCulture);
            }
        }

        internal static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }

        internal static string VolDownCommand {
            get {
                return ResourceManager.GetString("VolDownCommand", resourceCulture);
            }
        }

        internal static string VolUpCommand {
            get {
                return ResourceManager.GetString("VolUpCommand", resourceCulture);
            }
        }
    }
}
