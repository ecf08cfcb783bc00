/*
 * Advances through a list of images on a WinForms timer and shows each one on the owning
 * FormScreen with a 1950 ms blend. Start resets the index to -1 and sets a 1 ms interval so that
 * the first image appears at once; every later tick waits timeMs.
 */
using NORDEREN.libUtil;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.libMM
{
    class SlideShow
    {
        const int BLEND_TIME_MS = 1950;
        FormScreen parent;
        Timer timerSlideShow;

        List<string> playList;
        int timeMs;
        bool loop;
        int adjust;
        string bannerText;
        string bannerImageSource;
        int index;
        private bool noCentralDevice = true;

        public SlideShow(FormScreen parent)
        {
            this.parent = parent;
            this.timerSlideShow = new Timer();
            this.timerSlideShow.Tick += TimerSlideShow_Tick;
        }
        public void Start(List<string> playList, int timeMs, bool loop, int adjust, bool noCentralDevice, string bannerText, string bannerImageSource)
        {
            this.timerSlideShow.Interval = 1;
            this.playList = playList;
            // A zero or negative interval falls back to one second per slide.
            this.timeMs = (timeMs > 0) ? timeMs : 1000;
            this.loop = loop;
            this.adjust = adjust;
            this.noCentralDevice = noCentralDevice;
            this.bannerText = bannerText;
            this.bannerImageSource = bannerImageSource;
            this.index = -1;
            timerSlideShow.Start();
        }
        public void Stop()
        {
            timerSlideShow.Stop();
        }

        private void TimerSlideShow_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped while the next step is worked out and is restarted only when
            // another image follows, so halting simply leaves it off.
            timerSlideShow.Stop();
            timerSlideShow.Interval = timeMs;
            index++;
            // If the screen was closed after the first slide, the timer is not restarted, and the
            // slideshow stays halted until Start is called again.
            if (index > 0 && !parent.IsOpened) return;     // para não avanzar se non está aberto o formImage
            if (index >= playList.Count)
            {
                // With 3 images and loop on, index runs 0, 1, 2 and the fourth tick wraps it to 0;
                // with loop off, the slideshow stops at that point instead.
                if (this.loop) index = 0;
                else
                {
                    Stop();
                    return;
                }
            }
            timerSlideShow.Start();
            showImage(index);
        }
        private void showImage(int index)
        {
            parent.ShowImageWithBlend(playList[index], noCentralDevice, BLEND_TIME_MS, adjust, bannerText, bannerImageSource);
        }


    }
}
