/*
 * Edits one multimedia action in a dialog. The constructor binds the type, screen and scaling
 * combos. On Load, the stored action is copied into the controls and the media type is worked out
 * from which of its fields hold data. Browse, paste and duration handlers keep the local lists,
 * the file-name text boxes and the duration label in step. OK builds a new Accion from the
 * controls of the chosen type only. The fields slideshow, videoPlaylist and slideshowSeconds, plus
 * the banner picture's ImageLocation, carry edits from those handlers into buttonOK_Click.
 */
using static NORDEREN.Perseo2.libMM.Media;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class FormEditAccionMultimedia : FormEditAccion
    {
        /// <summary>
        /// Total slideshow length in seconds, kept as image count times seconds per image; for
        /// example 5 images at 8 s gives 40.
        /// </summary>
        private int slideshowSeconds = 0;
        /// <summary>
        /// Image paths for the slideshow; they come from the action on load and are replaced by the
        /// editor dialog's result.
        /// </summary>
        private List<String> slideshow;
        /// <summary>
        /// Video file paths for the video type; they come from the action on load and are replaced
        /// by the playlist dialog's result.
        /// </summary>
        private List<String> videoPlaylist;

        public FormEditAccionMultimedia()
        {
            // Must run first, because every control touched below is created there.
            InitializeComponent();

            // Rellenamos los combobox
            cmbType.Items.Clear();
            // Items.Clear above drops the resource strings that InitializeComponent put in
            // cmbType, so the list shows only these bound entries.
            cmbType.DisplayMember = "Text";
            cmbType.ValueMember = "Value";
            // The order of this array fixes the SelectedIndex values that llenarVLC uses: 0 stop,
            // 1 image, 2 video file, 3 slideshow, 4 YouTube, 5 web.
            var source = new[] {
                new { Text = "Stop", Value = (int)MultimediaType.stop },
                new { Text = Properties.Resources.MultimediaImage, Value = (int)MultimediaType.image },
                new { Text = Properties.Resources.MultimediaVideoFile, Value = (int)MultimediaType.videoFile},
                new { Text = Properties.Resources.MultimediaSlideshow, Value = (int)MultimediaType.slideshow},
                new { Text = Properties.Resources.MultimediaVideoYoutube, Value = (int)MultimediaType.videoYoutube},
                new { Text = Properties.Resources.MultimediaWeb, Value = (int)MultimediaType.web }
            };
            // Binding selects the first entry, Stop, and this fires cmbType_SelectedIndexChanged,
            // which hides every media panel.
            cmbType.DataSource = source;

            // Rellenamos el combobox de Cribas
            cmbScreen.Items.Clear();
            cmbScreen.DisplayMember = "Text";
            cmbScreen.ValueMember = "Value";
            var sourceScreen = new[] {
                new { Text = Properties.Resources.ScreenPrimary, Value = (int)MultimediaScreen.primary },
                new { Text = Properties.Resources.ScreenSecondary, Value = (int)MultimediaScreen.secondary },
                new { Text = Properties.Resources.ScreenLeft, Value = (int)MultimediaScreen.left },
                new { Text = Properties.Resources.ScreenRight, Value = (int)MultimediaScreen.right },
                new { Text = Properties.Resources.ScreenAll, Value = (int)MultimediaScreen.all },
            };
            // Values are the MultimediaScreen members as ints, so buttonOK_Click can cast
            // SelectedValue straight back to the enum.
            cmbScreen.DataSource = sourceScreen;

            //Combobox acción imagen en pantalla completa
            cmbAdjustSlideShow.Items.Clear();
            cmbAdjustImage.Items.Clear();
            cmbAdjustVideo.Items.Clear();
            cmbAdjustSlideShow.DisplayMember = "Text";
            cmbAdjustImage.DisplayMember = "Text";
            cmbAdjustVideo.DisplayMember = "Text";
            cmbAdjustSlideShow.ValueMember = "Value";
            cmbAdjustSlideShow.ValueMember = "Value";
            cmbAdjustImage.ValueMember = "Value";
            cmbAdjustVideo.ValueMember = "Value";

            // The same entries are bound to all three scaling combos, so their values always match
            // the MultimediaAdjust members; each combo gets its own copy, so its selection is its own.
            var sourceAdjust = new[] {
                new { Text = Properties.Resources.AdjustBlackBars, Value = (int)MultimediaAdjust.blackbars },
                new { Text = Properties.Resources.AdjustStretch, Value = (int)MultimediaAdjust.stretch },
                new { Text = Properties.Resources.AdjustZoomCrop, Value = (int)MultimediaAdjust.zoomAndCrop }
            };
            // The slideshow combo takes the array itself, and the other two are bound to clones of
            // it.
            cmbAdjustSlideShow.DataSource = sourceAdjust;
            cmbAdjustImage.DataSource = sourceAdjust.Clone();
            cmbAdjustVideo.DataSource = sourceAdjust.Clone();
        }

        /// <summary>
        /// Mostramos el panel que corresponda al tipo de acción multimedia seleccionada
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue holds the int from the bound anonymous entry, so the conversion gives
            // back the MultimediaType member.
            MultimediaType type = (MultimediaType)Convert.ToInt32(cmbType.SelectedValue);
            // Each branch shows exactly one panel and hides the others. Stop hides all of them,
            // and the default branch covers web and any other value.
            switch (type)
            {
                case MultimediaType.stop:
                    pnlImage.Visible = false;
                    pnlSlideShow.Visible = pnlVideo.Visible = pnlWeb.Visible = pnlYoutube.Visible = false;
                    break;
                case MultimediaType.image:
                    pnlImage.Visible = true;
                    pnlSlideShow.Visible = pnlVideo.Visible = pnlWeb.Visible = pnlYoutube.Visible = false;
                    break;
                case MultimediaType.videoFile:
                    pnlVideo.Visible = true;
                    pnlSlideShow.Visible = pnlImage.Visible = pnlWeb.Visible = pnlYoutube.Visible = false;
                    break;
                case MultimediaType.videoYoutube:
                    pnlYoutube.Visible = true;
                    pnlSlideShow.Visible = pnlVideo.Visible = pnlWeb.Visible = pnlImage.Visible = false;
                    break;
                case MultimediaType.slideshow:
                    pnlSlideShow.Visible = true;
                    pnlImage.Visible = pnlVideo.Visible = pnlWeb.Visible = pnlYoutube.Visible = false;
                    break;
                default:
                    pnlWeb.Visible = true;
                    pnlSlideShow.Visible = pnlVideo.Visible = pnlImage.Visible = pnlYoutube.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Cargamos la información de la acción en los controles del form
        /// </summary>
        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            // Actualizamos los controles del form
            this.textBoxName.Text = accion.Name;
            // Creamos la lista si es null.
            llenarVLC();
            // Recuperar la pantalla seleccionada
            switch (accion.MediaScreen)
            {
                // Selection goes by value rather than index, so it does not depend on where the
                // entry sits in the list. Any value not listed here falls back to primary.
                case MultimediaScreen.secondary:
                    cmbScreen.SelectedValue = (int)MultimediaScreen.secondary;
                    break;
                case MultimediaScreen.left:
                    cmbScreen.SelectedValue = (int)MultimediaScreen.left;
                    break;
                case MultimediaScreen.right:
                    cmbScreen.SelectedValue = (int)MultimediaScreen.right;
                    break;
                case MultimediaScreen.all:
                    cmbScreen.SelectedValue = (int)MultimediaScreen.all;
                    break;
                default:
                    cmbScreen.SelectedValue = (int)MultimediaScreen.primary;
                    break;
            }
            //Recuperar el reescalado del slideshow
            switch(accion.MediaAdjust)
            {
                // Blackbars and any unlisted value both end up on blackbars.
                case MultimediaAdjust.stretch:
                    cmbAdjustSlideShow.SelectedValue = (int)MultimediaAdjust.stretch;
                    break;
                case MultimediaAdjust.zoomAndCrop:
                    cmbAdjustSlideShow.SelectedValue = (int)MultimediaAdjust.zoomAndCrop;
                    break;
                default:
                    cmbAdjustSlideShow.SelectedValue = (int)MultimediaAdjust.blackbars;
                    break;
            }
            // The image and video combos start from the same stored scaling.
            cmbAdjustImage.SelectedValue = cmbAdjustVideo.SelectedValue = cmbAdjustSlideShow.SelectedValue;
        }

        /// <summary>
        /// Must run after accion is available. It fills the local lists first, so the browse
        /// handlers and OK never see null lists, and then chooses the media type by priority: URL
        /// first, then slideshow, then video list, then a single file path.
        /// </summary>
        private void llenarVLC()
        {
            //Si la playlist es null, la dejamos vacía
            if (accion.Playlist == null)
            {
                // Writes back to the action itself, so the StartsWith and Path.GetExtension calls
                // below always receive a string.
                accion.Playlist = string.Empty;
            }
            //Asignamos a la lista general local, la lista que hay en la acción
            if (accion.Carrusel != null)
            {
                // Shares the same list object as the action rather than a copy.
                slideshow = accion.Carrusel;
            }
            //Si la lista es null, la creamos
            else
            {
                slideshow = new List<String>();
            }
            //Asignamos a la lista general local, la lista que hay en la acción
            if (accion.videoPlaylist != null)
            {
                // Shares the same list object as the action rather than a copy.
                videoPlaylist = accion.videoPlaylist;
            }
            //Si la lista es null, la creamos
            else
            {
                videoPlaylist = new List<String>();
            }
            //Rellenamos los valores que tienen que ver con el sonido
            cbStopOthers.Checked = accion.StopSoundActions;
            //Rellenamos los valores que tienen que ver con el banner
            txtBanner.Text = accion.BannerText;
            // ImageLocation keeps the file path, and buttonOK saves that path as
            // BannerImageSource. A copy of the image is also loaded so the picture appears straight
            // away and the file is not kept open; a missing file shows no picture.
            pbBannerImage.ImageLocation = accion.BannerImageSource;
            // The null check comes first, because the picture should only be loaded when a path is
            // stored and the file exists.
            if (accion.BannerImageSource != null && File.Exists(accion.BannerImageSource))
            {
                using (Image banner = Image.FromFile(accion.BannerImageSource)) pbBannerImage.Image = new Bitmap(banner);
            }

            // With no playlist string, no slideshow images and no videos, the action counts as
            // Stop, at index 0.
            if (string.IsNullOrEmpty(accion.Playlist) && (accion.Carrusel == null || accion.Carrusel.Count == 0) && (accion.videoPlaylist == null || accion.videoPlaylist.Count == 0))
            {
                // Stop
                cmbType.SelectedIndex = 0;
            }
            else
            {
                // Only an http or https playlist string is treated as a URL. Any other string is a
                // slideshow, video or local file.
                if (accion.Playlist.StartsWith("http://") || accion.Playlist.StartsWith("https://"))
                {
                    // YouTube is recognised only by the word youtube somewhere in the URL. A URL
                    // saved under the YouTube type without that word reloads as a web page.
                    if (accion.Playlist.Contains("youtube"))
                    {
                        // Youtube
                        cmbType.SelectedIndex = 4;
                        cbYouTubeRepeat.Checked = accion.Loop;
                        tbYoutube.Text = accion.Playlist;
                    }
                    else
                    {
                        // Webs
                        cmbType.SelectedIndex = 5;
                        tbWeb.Text = accion.Playlist;
                    }
                }
                else
                {
                    // The slideshow is checked before the video list, so an action that has both
                    // opens as a slideshow.
                    if (accion.Carrusel != null && accion.Carrusel.Count > 0)
                    {
                        // Slideshow
                        cmbType.SelectedIndex = 3;
                        chkSlideshowRepeat.Checked = accion.Loop;
                        // The stored duration is in milliseconds and integer division turns it
                        // into whole seconds, for example 8000 becomes 8. A duration of 0 or less
                        // falls back to 5000, which shows as 5. If the value changes,
                        // nudSlideshow_ValueChanged runs and recalculates the label, and the lines
                        // below then overwrite it.
                        nmcSlideshowTime.Value = (accion.ImgDuration > 0 ? accion.ImgDuration : 5000) / 1000;

                        // Slideshow 
                        this.slideshow = accion.Carrusel;
                        // Example: 4 images at 5 s gives 20 seconds, shown below as (Total:
                        // 00:00:20) using the constant "c" TimeSpan format.
                        this.slideshowSeconds = this.slideshow.Count * Convert.ToInt32(nmcSlideshowTime.Value);
                        lblSecondsPerImage.Text = Properties.Resources.SlideSeconds;
                        lblSlideshowDuration.Text =  "(" + Properties.Resources.Total + ": " + new TimeSpan(0, 0, this.slideshowSeconds).ToString("c") + ")";
                        tbSlideshow.Text = string.Empty;
                        // The box lists only quoted file names, not full paths; the full paths
                        // stay in slideshow.
                        foreach (string img in accion.Carrusel)
                        {
                            tbSlideshow.Text += "\"" + Path.GetFileName(img) + "\"; ";
                        }
                    }
                    else
                    {
                        if (accion.videoPlaylist != null && accion.videoPlaylist.Count > 0)
                        {
                            // Vídeo
                            cmbType.SelectedIndex = 2;

                            // Only file names are shown; the full paths stay in videoPlaylist, and
                            // that list is what gets saved.
                            foreach (string videoitem in accion.videoPlaylist)
                            {
                                tbVideo.Text += "\"" + Path.GetFileName(videoitem) + "\"; ";
                            }
                            chkVideoMute.Checked = accion.Mute;
                            chkVideoRepeat.Checked = accion.Loop;
                            cbFadeToBlack.Checked = accion.FadeToBlack;
                        }
                        else
                        {
                            // The extensions are uppercase because the file's extension is
                            // uppercased before the comparison.
                            var supportedImageFormats = new List<string>();
                            supportedImageFormats.Add(".BMP");
                            supportedImageFormats.Add(".JPG");
                            supportedImageFormats.Add(".JPEG");
                            supportedImageFormats.Add(".GIF");
                            supportedImageFormats.Add(".PNG");

                            // Example: "photo.jpg" gives ".JPG" and opens as an image, while
                            // "clip.mp4" gives ".MP4" and falls through to video. A path with no
                            // extension gives an empty string and is also treated as video.
                            var extension = Path.GetExtension(accion.Playlist).ToUpper();
                            // Ahora comprobaremos que la extensión del archivo esta dentro de las compatibles a través del List<string>
                            if (supportedImageFormats.Contains(extension))
                            {
                                // Imagen
                                cmbType.SelectedIndex = 1;
                                tbImage.Text = accion.Playlist;
                            }
                            else
                            {
                                // Vídeo
                                cmbType.SelectedIndex = 2;
                                // Unlike the list case, the full path is shown here.
                                tbVideo.Text = accion.Playlist;
                                chkVideoMute.Checked = accion.Mute;
                                chkVideoRepeat.Checked = accion.Loop;
                                cbFadeToBlack.Checked = accion.FadeToBlack;

                                //Añadir video a la lista
                                videoPlaylist.Add(accion.Playlist);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ventana de navegación
        /// </summary>
        private void btnVideoBrowse_Click(object sender, EventArgs e)
        {
            // The dialog works on a copy of the list, so cancelling it leaves videoPlaylist
            // unchanged.
            FormEditVideoPlaylist fVideos = new FormEditVideoPlaylist();
            fVideos.Videos = new List<string>(this.videoPlaylist.ToArray());
            if (fVideos.ShowDialog() == DialogResult.OK)
            {
                // Only on OK is the local list replaced, and the text box is then rebuilt from
                // file names.
                videoPlaylist = fVideos.Videos;

                this.tbVideo.Text = "";
                foreach (string video in videoPlaylist)
                {
                    tbVideo.Text += "\"" + Path.GetFileName(video) + "\"; ";
                }
                
            }
        }

        /// <summary>
        /// Ventana de navegación
        /// </summary>
        private void btnImageBrowse_Click(object sender, EventArgs e)
        {
            // The text before the bar is the filter description and the part after it lists the
            // accepted patterns.
            string imgFilter = Properties.Resources.FiltroImagenes + " |*.jpg;*.jpeg;*.gif;*.png;*.bmp";
            string imgFilterMsg = Properties.Resources.FiltroImagenesMsg;
            string dirImg = Properties.Settings.Default.LastDirImg;
            // Falls back to the user's Pictures folder when the remembered directory is empty or
            // no longer exists.
            dirImg = Directory.Exists(dirImg) ? dirImg : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            OpenFileDialog dialog = new OpenFileDialog { Filter = imgFilter, InitialDirectory = dirImg, Title = imgFilterMsg };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tbImage.Text = dialog.FileName;
                // Remembers the folder in the in-memory settings for the next browse. Cancelling
                // the dialog leaves both the text box and the setting unchanged.
                Properties.Settings.Default.LastDirImg = Path.GetDirectoryName(dialog.FileName);
            }
        }

        /// <summary>
        /// Pegamos la URL de Youtube desde el portapapeles
        /// </summary>
        private void btnYoutubePaste_Click(object sender, EventArgs e)
        {
            // When the clipboard holds no text, the current URL is left as it is. The text is not
            // checked here; buttonOK_Click validates it.
            if (Clipboard.ContainsText())
            {
                tbYoutube.Text = Clipboard.GetText();
            }
        }

        /// <summary>
        /// Pegamos la URL web desde el portapapeles
        /// </summary>
        private void btnWebPaste_Click(object sender, EventArgs e)
        {
            // When the clipboard holds no text, the current URL is left as it is. The text is not
            // checked here; buttonOK_Click validates it.
            if (Clipboard.ContainsText())
            {
                tbWeb.Text = Clipboard.GetText();
            }
        }


        /// <summary>
        /// Selector de imágenes y duración para imagenes
        /// </summary>
        private void btnSlideshowBrowse_Click(object sender, EventArgs e)
        {
            // The editor gets a copy of the image list, so cancelling it leaves slideshow
            // unchanged.
            FormEditSlideshow fSlideshow = new FormEditSlideshow();
            fSlideshow.Imagenes = new List<string>(this.slideshow.ToArray());
            if (fSlideshow.ShowDialog() == DialogResult.OK)
            {
                this.slideshow = fSlideshow.Imagenes;

                this.tbSlideshow.Text = string.Empty;
                // An empty result resets the total to zero. Otherwise the total is count times
                // seconds per image, and the label shows the Infinity text while looping is
                // checked.
                if (this.slideshow.Count > 0)
                {
                    //Aquí ajustamos el tiempo
                    slideshowSeconds = this.slideshow.Count * Convert.ToInt32(nmcSlideshowTime.Value);
                    foreach (string img in this.slideshow)
                    {
                        this.tbSlideshow.Text += "\"" + Path.GetFileName(img) + "\"; ";
                    }

                    lblSlideshowDuration.Text = chkSlideshowRepeat.Checked ? Properties.Resources.Infinity : new TimeSpan(0, 0, this.slideshowSeconds).ToString("c");
                }
                else
                {
                    slideshowSeconds = 0;
                    lblSlideshowDuration.Text = TimeSpan.Zero.ToString("c");
                }
            }
        }

        /// <summary>
        /// Duración de la presentación
        /// </summary>
        private void checkBoxSlideshowLoop_CheckedChanged(object sender, EventArgs e)
        {
            // The duration label is greyed out while the slideshow loops.
            this.lblSlideshowDuration.Enabled = !this.chkSlideshowRepeat.Checked;

            if (this.chkSlideshowRepeat.Checked)
            {
                // A slideshow with no images shows zero even when looping, rather than Infinity.
                if (this.slideshowSeconds == 0)
                {
                    this.lblSlideshowDuration.Text = TimeSpan.Zero.ToString("c");
                }
                else
                {
                    this.lblSlideshowDuration.Text = Properties.Resources.Infinity;
                }
            }
            else
            {
                // Example: 3 images at 10 s gives 30, shown as 00:00:30.
                this.lblSlideshowDuration.Text = new TimeSpan(0, 0, this.slideshowSeconds).ToString("c");
            }
        }

        /// <summary>
        /// Duración específica del slideshow
        /// </summary>
        private void nudSlideshow_ValueChanged(object sender, EventArgs e)
        {
            // Recomputes the total from the current image count. Example: 6 images at 8 s gives
            // 48, shown as 00:00:48.
            slideshowSeconds = this.slideshow.Count * Convert.ToInt32(nmcSlideshowTime.Value);
            this.lblSlideshowDuration.Text = new TimeSpan(0, 0, this.slideshowSeconds).ToString("c");
        }


        /// <summary>
        /// comprueba que los datos introducidos sean correctos
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A fresh action is built instead of editing accion in place, so a failed URL check
            // leaves the stored action untouched. Fields that do not belong to the chosen type
            // keep whatever value a new Accion has.
            Accion a = new Accion()
            {
                Name = textBoxName.Text,
                Code = Accion.CODE_VLC,
                StopSoundActions = cbStopOthers.Checked
            };

            a.BannerText = txtBanner.Text;
            // The banner path comes from ImageLocation, which is set by the banner buttons or on
            // load, not from the Image property.
            a.BannerImageSource = pbBannerImage.ImageLocation;
            switch ((MultimediaType)Convert.ToInt32(cmbType.SelectedValue))
            {
                case MultimediaType.stop:
                    // A null playlist, together with empty slideshow and video lists, makes
                    // llenarVLC load the action as Stop next time.
                    a.Playlist = null;
                    break;
                case MultimediaType.image:
                    a.Playlist = tbImage.Text;
                    // SelectedValue holds a boxed int, and it is unboxed straight into the enum.
                    a.MediaAdjust = (MultimediaAdjust)cmbAdjustImage.SelectedValue;
                    break;
                case MultimediaType.videoFile:
                    a.Mute = chkVideoMute.Checked;
                    a.Loop = chkVideoRepeat.Checked;
                    a.FadeToBlack = cbFadeToBlack.Checked;
                    a.videoPlaylist = videoPlaylist;
                    a.MediaAdjust = (MultimediaAdjust) cmbAdjustVideo.SelectedValue;
                    break;
                case MultimediaType.slideshow:
                    a.Carrusel = this.slideshow;
                    // Seconds go back to milliseconds, the reverse of the division on load; for
                    // example 8 becomes 8000.
                    a.ImgDuration = (Int32)nmcSlideshowTime.Value * 1000;
                    a.Loop = chkSlideshowRepeat.Checked;
                    a.MediaAdjust = (MultimediaAdjust)cmbAdjustSlideShow.SelectedValue;
                    break;
                case MultimediaType.videoYoutube:
                    Uri uriYoutube;
                    if (!string.IsNullOrEmpty(tbYoutube.Text) && Uri.TryCreate(tbYoutube.Text, UriKind.Absolute, out uriYoutube) && (uriYoutube.Scheme == Uri.UriSchemeHttp || uriYoutube.Scheme == Uri.UriSchemeHttps))
                    {
                        a.Loop = cbYouTubeRepeat.Checked;
                        a.Playlist = tbYoutube.Text;
                    }
                    else
                    {
                        // The early return skips setting DialogResult, so the dialog stays open
                        // for the user to correct the URL.
                        MessageBox.Show(Properties.Resources.MsgBoxErrorURL, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    break;
                case MultimediaType.web:
                    Uri uriWeb;
                    if (!string.IsNullOrEmpty(tbWeb.Text) && Uri.TryCreate(tbWeb.Text, UriKind.Absolute, out uriWeb) && (uriWeb.Scheme == Uri.UriSchemeHttp || uriWeb.Scheme == Uri.UriSchemeHttps))
                    {
                        a.Playlist = tbWeb.Text;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.MsgBoxErrorURL, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    break;
            }
            //Aquí aplicamos el cambio que se haya producido en el desplegable de Cribas
            a.MediaScreen = (MultimediaScreen)cmbScreen.SelectedValue;
            // The inherited accion is replaced only once validation has passed.
            accion = a;
            // Setting DialogResult closes the modal dialog with OK. buttonOK has no DialogResult
            // of its own in the designer, so this line is what closes it.
            DialogResult = DialogResult.OK;
        }

        private void rbStopMultimedia_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ChkBanner_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox raising the event controls whether all the banner controls are enabled,
            // and they switch together.
            bool enabled = (sender as CheckBox).Checked;
            this.btnClearBannerImage.Enabled = this.lblBanner.Enabled = this.txtBanner.Enabled = this.lblImage.Enabled = this.pbBannerImage.Enabled = this.btnAddBannerImage.Enabled = enabled;
        }

        private void BtnAddBannerImage_Click(object sender, EventArgs e)
        {
            string imgFilter = Properties.Resources.FiltroMultimedia + " |*.jpg;*.png;";
            string imgFilterMsg = Properties.Resources.FiltroMultimediaMsg;
            string dirImg = Properties.Settings.Default.LastDirImg;
            dirImg = Directory.Exists(dirImg) ? dirImg : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = imgFilter,
                InitialDirectory = dirImg,
                Title = imgFilterMsg
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // A Bitmap copy is shown so the chosen file is not kept open by the displayed
                // image.
                using (Image banner = Image.FromFile(dialog.FileName)) this.pbBannerImage.Image = new Bitmap(banner);
                // This path is what buttonOK_Click saves as BannerImageSource.
                this.pbBannerImage.ImageLocation = dialog.FileName;
                // Shares the remembered image folder with btnImageBrowse_Click.
                Properties.Settings.Default.LastDirImg = Path.GetDirectoryName(dialog.FileName);
            }
        }

        private void BtnClearBannerImage_Click(object sender, EventArgs e)
        {
            // Both are cleared so the picture disappears and buttonOK_Click saves a null banner
            // path.
            pbBannerImage.Image = null;
            pbBannerImage.ImageLocation = null;
        }
    }
}
