/*
 * Shows one Accion as a row. The setter copies the action's name into the label and picks its icon
 * by code: "IR" for both IR codes, "WAIT" for the wait code, and "RF" for any other code. A null
 * value is stored, but the label and picture are left as they were.
 */
using System.Drawing;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class PanelAccion : UserControl
    {
        Accion _accion;
        public Accion accion
        {
           set
            {
                _accion = value;
                if(_accion != null)
                {
                    labelNombreAccion.Text = _accion.Name;
                    switch(_accion.Code)
                    {
                        case Accion.CODE_IR_PAR_IMPAR:
                        case Accion.CODE_IR:
                            // These keys must match the names given to the image list entries in
                            // InitializeComponent, or the picture is left empty.
                            pictureBoxTipoAccion.Image = imageListAcciones.Images["IR"];
                            break;
                        case Accion.CODE_WAIT:
                           pictureBoxTipoAccion.Image = imageListAcciones.Images["WAIT"];
                            break;
                        default:
                            pictureBoxTipoAccion.Image = imageListAcciones.Images["RF"];
                            break;
                    }
                }
            }
            get { return _accion;  }
        }

        public PanelAccion()
        {
            InitializeComponent();
        }
    }
}
