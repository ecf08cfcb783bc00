/*
 * Each test installs a user file with Install, then shows a dialog modally with Run, Edit or a
 * button press. The When and Answer handlers that drive the dialog's controls are queued before
 * the call that shows it, because that call blocks in the dialog's modal loop. Results are read
 * back from disk through Saved, so only what Save, Apply or OK wrote counts. Effects of Soltar are
 * checked by taking the length of the captured console output as a mark beforehand, then searching
 * only the text printed after that mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORDEREN.Perseo2.libMM;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui;
using NORDEREN.Perseo2.PerseoGui.Properties;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using App = NORDEREN.Perseo2.libperseo.Perseo;
using Xunit;
using static Perseo.Tests.Dialogs;

namespace Perseo.Tests
{
    /// <summary>
    /// File > Edit (FormEdit) and the action editors, driven as a user drives them: each dialog is
    /// shown modally, and its controls are set and its buttons pressed from its own message loop.
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// Captures everything written to Console during one test; xUnit builds a new instance for
        /// each test, so every test starts with an empty capture.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// The writer in place before the test, kept so Dispose can put it back.
        /// </summary>
        private readonly TextWriter console = Console.Out;

        /// <summary>
        /// Sandbox.Init runs before the console is redirected. lastCategory is cleared because
        /// Settings.Default lives for the whole process; tests that want a stored category set it
        /// after Install.
        /// </summary>
        public EditorTests()
        {
            Sandbox.Init();
            Console.SetOut(output);
            Settings.Default.lastCategory = "";
        }

        /// <summary>
        /// Runs after each test because the class implements IDisposable; without it, later tests
        /// and the runner would keep writing into this instance's capture.
        /// </summary>
        public void Dispose() => Console.SetOut(console);

        /// <summary>
        /// The app's in-memory user, which holds edits that have not been saved yet.
        /// </summary>
        private static Usuario User => App.Instance.User;

        /// <summary>
        /// Loads the user file again on every access, so an assertion on Saved sees only what was
        /// written to disk.
        /// </summary>
        private static Usuario Saved => Usuario.Load(App.FILE_USER);

        /// <summary>
        /// Clears the selection first so exactly one item is selected, as a plain click leaves it;
        /// an index past the end throws.
        /// </summary>
        private static void Select(ListView list, int index)
        {
            list.SelectedIndices.Clear();
            list.Items[index].Selected = true;
        }

        /// <summary>
        /// Every descendant, depth first, each control listed before its own children; used to
        /// reach buttons and boxes on forms whose fields the tests cannot name.
        /// </summary>
        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));

        /// <summary>Answers the next message box with its button of that text, and gives its text.</summary>
        private static Func<string> Answer(string button)
        {
            // Stays null until the box has been handled, so the returned function also tells
            // whether the box has shown yet; tests poll it with WaitFor or use it in a When match.
            string text = null;
            // The message box form is found by its type name, and its text is read through
            // reflection from its non-public msgbox_text field.
            When(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                // Mnemonic ampersands are stripped, so "Yes" matches "&Yes". If no button has that
                // text, First throws; When catches the exception, closes every open form and
                // records the failure, which Run then rethrows.
                All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            });
            return () => text;
        }

        /// <summary>
        /// The given cells fill the first slots and blank Celda objects fill the rest up to columns
        /// times rows, so Scene("A", 2, 1, Cell(Jump(1))) holds the given cell at index 0 and a
        /// blank cell at index 1. Extra cells beyond the grid are not trimmed.
        /// </summary>
        private static Escena Scene(string name, int columns = 2, int rows = 1, params Celda[] cells)
        {
            var escena = new Escena(name, columns, rows, cells.ToList());
            while (escena.Celdas.Count < columns * rows) escena.Celdas.Add(new Celda());
            return escena;
        }

        private static Celda Cell(params Accion[] acciones) => new Celda { Acciones = acciones.ToList() };

        /// <summary>
        /// JumpCell holds the index of the target scene in the user's scene list, so Jump(1) points
        /// at the second scene; the deletion and drag tests check that this index is kept up to
        /// date.
        /// </summary>
        private static Accion Jump(int scene) => new Accion("jump", Accion.CODE_JUMP, 0) { JumpCell = scene };

        /// <summary>Saves a user of these scenes and categories as the user file, and loads it.</summary>
        private static void Install(Escena[] escenas, params Categoria[] categorias)
        {
            // Starts from Usuario.Default, replaces its scenes and appends the categories after
            // its own. With the default list used here, the installed categories start at index 1,
            // as the Skip(1) and Categorias[1] assertions expect.
            Usuario user = Usuario.Default();
            user.Escenas = escenas.ToList();
            user.Categorias.AddRange(categorias);
            // CreateDirectory does nothing if the folder already exists, so Install can run more
            // than once in a test.
            Directory.CreateDirectory(App.PATH_USER);
            user.Save(App.FILE_USER);
            // Reload makes App.Instance.User the user just saved, so User and the dialogs opened
            // afterwards see these scenes.
            App.Instance.Reload();
        }

        /// <summary>
        /// Links both sides: the category lists each scene's Id and each scene lists the category's
        /// Id; several tests check that the editor keeps the two lists in step.
        /// </summary>
        private static Categoria Category(string name, params Escena[] escenas)
        {
            var cat = new Categoria(name);
            foreach (Escena e in escenas)
            {
                cat.Escenas.Add(e.Id);
                e.Categorias.Add(cat.Id);
            }
            return cat;
        }

        /// <summary>
        /// Tab names in display order. In the assertions, scene tabs are named by their index in
        /// the full scene list, and "+" is the last page, the one that adds a scene.
        /// </summary>
        private static string[] TabNames(FormEdit f) => Get<TabControl>(f, "tabControl").TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();

        /// <summary>
        /// Expects the selected tab's first control to hold one button per cell in cell order; the
        /// cast throws if the child at that index is not a cell button.
        /// </summary>
        private static PerseoButtonEdit CellButton(FormEdit f, int index) =>
            (PerseoButtonEdit)Get<TabControl>(f, "tabControl").SelectedTab.Controls[0].Controls[index];

        /// <summary>A click on a cell, with Ctrl held when adding it to the selection.</summary>
        private static void ClickCell(FormEdit f, int index, bool ctrl = false)
        {
            // KeyDown, click, then KeyUp, through the form's non-public handlers. Ctrl is sent
            // both as a modifier and as a key code, as a real key press would give. The KeyUp with
            // no keys releases it, so the next plain click starts a new selection.
            Call(f, "FormEdit_KeyDown", f, new KeyEventArgs(ctrl ? Keys.Control | Keys.ControlKey : Keys.None));
            Call(f, "cell_Click", CellButton(f, index), null);
            Call(f, "FormEdit_KeyUp", f, new KeyEventArgs(Keys.None));
        }

        /// <summary>
        /// Text printed since mark, where mark is the output length taken just before the step
        /// under test.
        /// </summary>
        private string Printed(int mark) => output.ToString().Substring(mark);

        /// <summary>Opens the editor on the action as FormAcciones does, runs act, presses OK and gives the saved action.</summary>
        private static Accion Edit<T>(T editor, Accion accion, Action<T> act) where T : FormEditAccion
        {
            // The action is handed over through the public accion field before the dialog is
            // shown. Asserting OK makes the test fail if the dialog closes any other way, and
            // Press already fails if buttonOK is disabled. Whatever the editor left in accion is
            // returned.
            editor.accion = accion;
            Assert.Equal(DialogResult.OK, Run(editor, e =>
            {
                act(e);
                Press(e, "buttonOK");
            }));
            return editor.accion;
        }

        /// <summary>
        /// A category whose list still holds the Id of a deleted scene, and which is stored as the
        /// last category.
        /// </summary>
        [Fact]
        public void EditorOpensOnTheStoredCategoryAndTheFilterShowsAnother() => Sandbox.OnUi(() =>
        {
            Escena a = Scene("A"), b = Scene("B"), c = Scene("C");
            Categoria ac = Category("AC", a, c);
            // The category still names a deleted scene.
            ac.Escenas.Insert(0, "deleted");
            // Install keeps the stale Id, so the editor has to cope with a category that names a
            // scene it cannot find.
            Install(new[] { a, b, c }, ac);
            Settings.Default.lastCategory = ac.Id;
            // Queued before Run so a message box raised while the editor is opening is answered
            // with OK instead of blocking.
            Answer("OK");
            Run(new FormEdit(), f =>
            {
                // Only the category's existing scenes get tabs, named by their index in the full
                // list (A is 0, C is 2); the deleted Id gives no tab.
                Assert.Equal(new[] { "0", "2", "+" }, TabNames(f));
                Get<TabControl>(f, "tabControl").SelectedIndex = 1;
                Assert.Equal("C", Get<TextBox>(f, "textBoxNombreEscena").Text);
                var combo = Get<ComboBox>(f, "comboBoxCategorias");
                Assert.Equal(ac.Id, ((Categoria)combo.SelectedItem).Id);
                // Combo index 0 is the entry that lists every scene, so scene 1, "B", gets its tab
                // back.
                combo.SelectedIndex = 0;
                Assert.Equal(new[] { "0", "1", "2", "+" }, TabNames(f));
                Press(f, "buttonCancelar");
            });
        });

        [Fact]
        public void AnEmptyCategoryOrNoSceneAtAllOpensTheEditorOnEveryScene() => Sandbox.OnUi(() =>
        {
            // A category with no scenes, stored as the last category.
            Categoria empty = Category("Empty");
            Install(new[] { Scene("A") }, empty);
            Settings.Default.lastCategory = empty.Id;
            Answer("OK");
            Run(new FormEdit(), f =>
            {
                // An empty category falls back to every scene, here the single scene 0.
                Assert.Equal(new[] { "0", "+" }, TabNames(f));
                // The editor still lays out its content.
                var split = Get<SplitContainer>(f, "splitContainer");
                int width = split.Width;
                f.Width += 40;
                Assert.Equal(width + 40, split.Width);
                Press(f, "buttonCancelar");
            });
            Settings.Default.lastCategory = "";
            // No scenes at all; the When below handles either the editor or a message box,
            // whichever shows first.
            Install(new Escena[0]);
            // A message box would be the empty default category tried again: the scene added then has no tab, and the editor fails.
            When(f => f is FormEdit || f.GetType().Name == "MessageBoxForm", f => { if (!(f is FormEdit)) { User.Escenas.Add(Scene("")); f.Close(); } });
            Run(new FormEdit(), f =>
            {
                // With no scenes, only the "+" page is left.
                Assert.Equal(new[] { "+" }, TabNames(f));
                Press(f, "buttonCancelar");
            });
        });

        [Fact]
        public void SceneNameRowsColumnsAndVoiceCommandsAreSavedBySave() => Sandbox.OnUi(() =>
        {
            // Three columns by two rows; Scene takes columns before rows.
            Install(new[] { Scene("A", 3, 2) });
            Assert.Equal(DialogResult.OK, Run(new FormEdit(), f =>
            {
                Get<TextBox>(f, "textBoxNombreEscena").Text = "Hall";
                // The grid goes from 3 columns by 2 rows to 3 rows, then to 1 column, where
                // deleting another column is disabled, then back to 2 columns: 3 rows by 2
                // columns, 6 cells.
                Press(f, "buttonAddRow");
                Press(f, "buttonDelColumn");
                Press(f, "buttonDelColumn");
                Assert.False(Get<Button>(f, "buttonDelColumn").Enabled);
                Press(f, "buttonAddColumn");
                When<FormEditCommands>(c =>
                {
                    // The commands dialog opens with the scene's current name, "Hall", as its only
                    // line, because no commands were set.
                    Assert.Equal(new[] { "Hall" }, Get<TextBox>(c, "textBoxCommands").Lines);
                    // Lines are trimmed and blank lines dropped, so this text shows in the scene
                    // box as "hall;go to the hall;", with each command followed by a semicolon.
                    Get<TextBox>(c, "textBoxCommands").Text = "hall\r\n  go to the hall \r\n\r\n";
                    Press(c, "buttonOK");
                });
                Press(f, "buttonCommandsEscena");
                Assert.Equal("hall;go to the hall;", Get<TextBox>(f, "textBoxCommandsEscena").Text);
                // The renames and grid changes made above reach the file only through this Save.
                Press(f, "buttonGuardar");
            }));
            Escena saved = Saved.Escenas[0];
            Assert.Equal("Hall", saved.Name);
            Assert.Equal((3, 2, 6), (saved.Filas, saved.Columnas, saved.Celdas.Count));
            Assert.Equal(new[] { "hall", "go to the hall" }, saved.ComandosVoz);
        });

        [Fact]
        public void RemovingAColumnOrRowTrimsTheMergedCellsThatCrossTheEdge() => Sandbox.OnUi(() =>
        {
            // A 3 by 3 grid whose centre cell, index 4, is merged 2 by 2 over cells 4, 5, 7 and 8.
            Escena a = Scene("A", 3, 3);
            a.Celdas[4].Name = "big";
            a.Celdas[4].Anchura = a.Celdas[4].Altura = 2;
            Install(new[] { a });
            Run(new FormEdit(), f =>
            {
                // Removing a column and a row leaves 2 by 2. The big cell moves from row 1, column
                // 1 of the old grid to index 1*2+1 = 3, and its span is cut to 1 by 1 because it
                // reached past the removed edge.
                Press(f, "buttonDelColumn");
                Press(f, "buttonDelRow");
                Press(f, "buttonGuardar");
            });
            Escena saved = Saved.Escenas[0];
            Assert.Equal(4, saved.Celdas.Count);
            Assert.Equal(("big", 1, 1), (saved.Celdas[3].Name, saved.Celdas[3].Anchura, saved.Celdas[3].Altura));
        });

        [Fact]
        public void SceneCategoriesAndCategoryManagementKeepBothSidesLinked() => Sandbox.OnUi(() =>
        {
            Escena a = Scene("A"), b = Scene("B");
            // Red starts empty and Blue already holds B; scene A, on the first tab, belongs to
            // neither.
            Categoria red = Category("Red"), blue = Category("Blue", b);
            Install(new[] { a, b }, red, blue);
            Run(new FormEdit(), f =>
            {
                When<FormCategoriasDeEscena>(c =>
                {
                    var list = Get<CheckedListBox>(c, "checkedListBox");
                    Assert.Equal(new[] { "Red", "Blue" }, list.Items.Cast<Categoria>().Select(x => x.Name));
                    Assert.Empty(list.CheckedItems);
                    // Checking both puts A into Red and Blue, and the scene's box shows their
                    // names in list order.
                    list.SetItemChecked(0, true);
                    list.SetItemChecked(1, true);
                    Press(c, "buttonOK");
                });
                Press(f, "btnCategoriasEscena");
                Assert.Equal("Red;Blue;", Get<TextBox>(f, "textBoxCategorias").Text);
                When<FormCategorias>(c =>
                {
                    var list = Get<ListBox>(c, "listBox");
                    // Blue is renamed to Sky (its Id is kept), Red is removed, and Green is added
                    // empty.
                    list.SelectedIndex = 1;
                    Get<TextBox>(c, "textBoxName").Text = "Sky";
                    Press(c, "buttonRename");
                    list.SelectedIndex = 0;
                    Press(c, "buttonRemove");
                    Get<TextBox>(c, "textBoxName").Text = "Green";
                    Press(c, "buttonAdd");
                    Assert.Equal(new[] { "Sky", "Green" }, list.Items.Cast<Categoria>().Select(x => x.Name));
                    Press(c, "buttonOK");
                });
                Press(f, "buttonCategorias");
                // With Red gone, the box lists only the renamed category.
                Assert.Equal("Sky;", Get<TextBox>(f, "textBoxCategorias").Text);
                Press(f, "buttonGuardar");
            });
            Usuario saved = Saved;
            Assert.Equal(new[] { "Sky", "Green" }, saved.Categorias.Skip(1).Select(c => c.Name));
            // Sky keeps B first and has A appended after it; both scenes still list the unchanged
            // Id of Blue.
            Assert.Equal(new[] { b.Id, a.Id }, saved.Categorias[1].Escenas);
            Assert.Empty(saved.Categorias[2].Escenas);
            Assert.Equal(new[] { blue.Id }, saved.Escenas[0].Categorias);
            Assert.Equal(new[] { blue.Id }, saved.Escenas[1].Categorias);
        });

        [Fact]
        public void DeletingASceneDropsItsJumpsItsCategoryLinksAndAnEmptiedCategory() => Sandbox.OnUi(() =>
        {
            // A jumps to B (1) and to C (2), and C jumps back to A (0). Solo holds only B, while
            // Pair holds B and C.
            Escena a = Scene("A", 2, 1, Cell(Jump(1), Jump(2))), b = Scene("B"), c = Scene("C", 1, 1, Cell(Jump(0)));
            Categoria solo = Category("Solo", b), pair = Category("Pair", b, c);
            Install(new[] { a, b, c }, solo, pair);
            Run(new FormEdit(), f =>
            {
                Func<string> first = Answer("Yes"), second = null;
                // Matches only once the first box has been answered. Its handler does not click;
                // it queues another Answer, which clicks Yes on the second box 50 ms later.
                // CloseTab blocks until both boxes are closed, because their timers tick inside
                // the boxes' own modal loops.
                When(x => x.GetType().Name == "MessageBoxForm" && first() != null, x => second = Answer("Yes"));
                Call(Get<TabControl>(f, "tabControl"), "CloseTab", 1);
                Assert.Contains("\"B\"", first());
                Assert.NotNull(second);
                Assert.Equal(new[] { "0", "1", "+" }, TabNames(f));
                Press(f, "buttonGuardar");
            });
            Usuario saved = Saved;
            Assert.Equal(new[] { "A", "C" }, saved.Escenas.Select(e => e.Name));
            // Deleting scene 1 drops A's Jump(1) to B and shifts Jump(2) to C down to 1.
            Assert.Equal(new[] { 1 }, saved.Escenas[0].Celdas[0].Acciones.Select(x => x.JumpCell));
            // Solo, emptied by the deletion, is removed; Pair keeps only C.
            Assert.Equal(new[] { "Pair" }, saved.Categorias.Skip(1).Select(x => x.Name));
            Assert.Equal(new[] { c.Id }, saved.Categorias[1].Escenas);
        });

        [Fact]
        public void DeletingTheOnlySceneOfTheShownCategoryDeletesThatSceneAndShowsEveryScene() => Sandbox.OnUi(() =>
        {
            Escena a = Scene("A"), b = Scene("B"), c = Scene("C");
            Categoria solo = Category("Solo", b);
            Install(new[] { a, b, c }, solo);
            // With Solo stored, the editor opens on B alone, which becomes tab 0.
            Settings.Default.lastCategory = solo.Id;
            Run(new FormEdit(), f =>
            {
                Func<string> first = Answer("Yes");
                // The second box is answered Yes, as in the previous test.
                When(x => x.GetType().Name == "MessageBoxForm" && first() != null, x => Answer("Yes"));
                Call(Get<TabControl>(f, "tabControl"), "CloseTab", 0);
                // Once Solo loses its only scene, every remaining scene is shown, and A and C are
                // renumbered 0 and 1.
                Assert.Equal(new[] { "0", "1", "+" }, TabNames(f));
                Press(f, "buttonGuardar");
            });
            Assert.Equal(new[] { "A", "C" }, Saved.Escenas.Select(e => e.Name));
        });

        [Fact]
        public void ScenesAreAddedNewCopiedAndFromMediaFilesAndReorderedByDragging() => Sandbox.OnUi(() =>
        {
            string video = Path.Combine(Sandbox.Root, "media", "sea.mp4");
            Directory.CreateDirectory(Path.GetDirectoryName(video));
            // Needs ffmpeg on the PATH. It writes a 4-second, 64 by 48, solid blue video;
            // WaitForExit ensures the file is complete before it is used.
            System.Diagnostics.Process.Start("ffmpeg", "-nostdin -v quiet -f lavfi -i color=c=blue:s=64x48:d=4 -y \"" + video + "\"").WaitForExit();
            Install(new[] { Scene("A", 2, 1, Cell(Jump(1))), Scene("B") });
            Run(new FormEdit(), f =>
            {
                var tabs = Get<PerseoTabControl>(f, "tabControl");
                // Defaults only: adds an empty scene, saved with the name "".
                When<FormEditAddTab>(t => Press(t, "buttonOK"));
                tabs.AddTabPage();
                // Copies the scene at combo index 1, B, which is saved as "B - " followed by the
                // SceneCopy resource.
                When<FormEditAddTab>(t =>
                {
                    Get<RadioButton>(t, "radioButtonCopy").Checked = true;
                    Get<ComboBox>(t, "comboBoxEscenas").SelectedIndex = 1;
                    Press(t, "buttonOK");
                });
                tabs.AddTabPage();
                When<FormEditAddTab>(t =>
                {
                    Get<RadioButton>(t, "radioButtonFiles").Checked = true;
                    t.Files.Add(video);
                    Press(t, "buttonOK");
                });
                tabs.AddTabPage();
                // After the three adds, the order is A, B, "", B - copy, then the scene made from
                // the file.
                Assert.Equal(new[] { "0", "1", "2", "3", "4", "+" }, TabNames(f));
                // A drag in three steps through the non-public handlers. The point is 3 px inside
                // the target tab's left edge, halfway down, converted to screen coordinates
                // because drag events carry screen positions.
                void Drag(object page, int target)
                {
                    Call(f, "tabControl_DragEnter", null, null);
                    Rectangle r = tabs.GetTabRect(target);
                    Point over = tabs.PointToScreen(new Point(r.Left + 3, r.Top + r.Height / 2));
                    Call(tabs, "OnDragOver", new DragEventArgs(new DataObject(page), 0, over.X, over.Y, DragDropEffects.Move, DragDropEffects.None));
                    Call(f, "tabControl_DragDrop", null, null);
                }
                // A new page of the same type, which is not one of the control's tabs; the
                // expected order below relies on this drop changing nothing.
                Drag(Activator.CreateInstance(tabs.TabPages[0].GetType()), 0);
                // Moves B to the front, giving B, A, "", B - copy, media.
                Drag(tabs.TabPages[1], 0);
                // "A" over the left edge of "media", where the wider "B - Copy" before it lies when shifted to its right end.
                Drag(tabs.TabPages[1], 4);
                Press(f, "buttonGuardar");
            });
            Usuario saved = Saved;
            Assert.Equal(new[] { "B", "media", "", "B - " + Resources.SceneCopy, "A" }, saved.Escenas.Select(e => e.Name));
            // A's jump followed B from index 1 to index 0.
            Assert.Equal(0, saved.Escenas[4].Celdas[0].Acciones[0].JumpCell);
            Celda fromFile = saved.Escenas[1].Celdas[0];
            // The scene made from the file has 6 cells; its first cell is named after the file
            // without its extension, and its first action has Code -200.
            Assert.Equal((6, "sea", -200), (saved.Escenas[1].Celdas.Count, fromFile.Name, fromFile.Acciones[0].Code));
            using (var thumbnail = new Bitmap(fromFile.GetFullPathImage()))
            {
                Color middle = thumbnail.GetPixel(thumbnail.Width / 2, thumbnail.Height / 2);
                // Loose bounds on the centre pixel allow for compression in the thumbnail taken
                // from the video.
                Assert.True(middle.B > 200 && middle.R < 60, "the thumbnail is the video's blue frame");
            }
        });

        [Fact]
        public void CellNameFlatHiddenIconMergeSplitAndVoiceCommandsAreSaved() => Sandbox.OnUi(() =>
        {
            // Three columns by two rows: cells 0 1 2 on the top row, 3 4 5 below.
            Install(new[] { Scene("A", 3, 2) });
            Run(new FormEdit(), f =>
            {
                ClickCell(f, 0);
                Get<TextBox>(f, "textBoxNombreBoton").Text = "Lamp";
                Get<CheckBox>(f, "checkBoxFlat").Checked = true;
                When<FormImagen>(i =>
                {
                    var icons = Get<ListView>(i, "listViewIconos");
                    // Icons are found by their Tag, which holds the icon id saved in IdIcono.
                    icons.Items.Cast<ListViewItem>().First(x => (int)x.Tag == 3).Selected = true;
                    Get<Button>(i, "buttonColorFondo").BackColor = Color.Red;
                    Press(i, "buttonOK");
                });
                Press(f, "buttonCambiarImgBoton");
                When<FormEditCommands>(c =>
                {
                    Get<TextBox>(c, "textBoxCommands").Text = "lamp\r\nlight";
                    Press(c, "buttonOK");
                });
                Press(f, "buttonCommandsBoton");
                ClickCell(f, 5);
                Get<CheckBox>(f, "checkBoxOculto").Checked = true;
                ClickCell(f, 1);
                // Cells 1, 2 and 4 do not form a rectangle, so merging stays disabled; adding cell
                // 5 completes the 2 by 2 block 1, 2, 4, 5.
                ClickCell(f, 2, true);
                ClickCell(f, 4, true);
                Assert.False(Get<Button>(f, "buttonCombina").Enabled);
                ClickCell(f, 5, true);
                Press(f, "buttonCombina");
                // Cell 5 lies under the merged cell 1, so its button is hidden.
                Assert.False(CellButton(f, 5).Visible);
                // The paint's Graphics stays usable by its owner after the cell has painted.
                using (var bitmap = new Bitmap(10, 10))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    // If the cell's OnPaint disposed the test's Graphics, the Clear that follows
                    // would throw and fail the test.
                    Call(CellButton(f, 0), "OnPaint", new PaintEventArgs(graphics, new Rectangle(0, 0, 10, 10)));
                    graphics.Clear(Color.White);
                }
                Press(f, "buttonGuardar");
            });
            List<Celda> cells = Saved.Escenas[0].Celdas;
            Assert.Equal(("Lamp", true, 3, Color.Red.ToArgb()), (cells[0].Name, cells[0].Flat, cells[0].IdIcono, cells[0].ColorFondo.Color.ToArgb()));
            Assert.Equal(new[] { "lamp", "light" }, cells[0].ComandosVoz);
            Assert.False(cells[5].Visible);
            Assert.Equal((2, 2), (cells[1].Anchura, cells[1].Altura));
            // Reinstalling the saved scene lets a fresh editor start from the merged state.
            Install(new[] { Saved.Escenas[0] });
            Run(new FormEdit(), f =>
            {
                ClickCell(f, 1);
                Press(f, "buttonDivide");
                // Splitting cell 1 back to 1 by 1 shows cell 5's button again.
                Assert.True(CellButton(f, 5).Visible);
                Press(f, "buttonGuardar");
            });
            Assert.Equal((1, 1), (Saved.Escenas[0].Celdas[1].Anchura, Saved.Escenas[0].Celdas[1].Altura));
        });

        [Fact]
        public void ActionsAreAddedByTypeEditedMovedRemovedAndTested() => Sandbox.OnUi(() =>
        {
            // The cell's first action, of Code -100, is not listed, and stays first.
            Install(new[] { Scene("A", 1, 1, Cell(new Accion("unlisted", -100, 0), new Accion("hello", Accion.CODE_SPEECH, 0) { Text2Speech = "hello" })) });
            Media.CreateScreens(true, 1);
            Run(new FormEdit(), f =>
            {
                When<FormAcciones>(a =>
                {
                    var list = Get<ListView>(a, "listViewAcciones");
                    foreach (string type in new[] { "DEVICE", "IR", "WAIT", "DMX", "VLC", "SOUND", "JUMP", "SPEECH", "SPEECHRECOGNITION" })
                    {
                        // Queued before each press because every type button opens its editor
                        // modally; OK keeps the editor's defaults.
                        When(e => e is FormEditAccion, e => Press(e, "buttonOK"));
                        Press(a, "button" + type);
                    }
                    // The existing SPEECH action comes first and the nine new ones follow in
                    // button order; the -100 action is not listed.
                    Assert.Equal(new[] { "SPEECH", "DEVICE", "IR", "WAIT", "DMX", "VLC", "SOUND", "JUMP", "SPEECH", "SPEECHRECOGNITION" },
                        list.Items.Cast<ListViewItem>().Select(x => x.ImageKey));
                    // Index 3 is WAIT. Its editor sets 0.5 s, which is saved as a Duration of 500.
                    Select(list, 3);
                    When<FormEditAccionWait>(w =>
                    {
                        Get<NumericUpDown>(w, "numericUpDownDuration").Value = 0.5m;
                        Press(w, "buttonOK");
                    });
                    Press(a, "buttonEdit");
                    Select(list, 3);
                    // Two moves up put WAIT at index 1. Removing index 9 drops SPEECHRECOGNITION,
                    // and moving index 0 down gives WAIT, SPEECH, DEVICE, IR, DMX, VLC, SOUND,
                    // JUMP, SPEECH.
                    Press(a, "buttonUp");
                    Press(a, "buttonUp");
                    Select(list, 9);
                    Press(a, "buttonRemove");
                    Select(list, 0);
                    Press(a, "buttonDown");
                    int mark = output.ToString().Length;
                    Press(a, "buttonTest");
                    // Testing runs the actions asynchronously, so the spoken text is awaited
                    // before the stop.
                    Sandbox.WaitFor(() => output.ToString().Substring(mark).Contains("says \"hello\""));
                    Assert.Contains("says \"hello\"", output.ToString().Substring(mark));
                    Press(a, "buttonStop");
                    Assert.Contains("RF code 125", output.ToString().Substring(mark));
                    Press(a, "buttonOK");
                });
                // The FormAcciones handler above is queued before this double click, which opens
                // the dialog for cell 0.
                Call(f, "cell_DoubleClick", CellButton(f, 0), null);
                // The editor's own list shows the nine listed actions.
                Assert.Equal(9, Get<ListView>(f, "listViewAcciones").Items.Count);
                Press(f, "buttonGuardar");
            });
            FormScreen.CloseAll();
            List<Accion> saved = Saved.Escenas[0].Celdas[0].Acciones;
            Assert.Equal(-100, saved[0].Code);
            // The unlisted action is still first, followed by the actions in the order they were
            // left in the dialog.
            Assert.Equal(new[] { "WAIT", "SPEECH", "DEVICE", "IR", "DMX", "VLC", "SOUND", "JUMP", "SPEECH" }, saved.Skip(1).Select(x => x.Familia()));
            Assert.Equal(500, saved[1].Duration);
        });

        [Fact]
        public void JumpEditorOpensOnTheStoredSceneAndSavesTheChosenOne() => Sandbox.OnUi(() =>
        {
            Install(new[] { Scene("A"), Scene("B"), Scene("") });
            Accion jump = Edit(new FormEditAccionJump(), Jump(2), e =>
            {
                var scenes = Get<ComboBox>(e, "cbEscenas");
                // Scenes are listed by name, and the empty name is shown as "---"; the editor
                // opens on the stored index 2.
                Assert.Equal(new[] { "A", "B", "---" }, scenes.Items.Cast<string>());
                Assert.Equal(2, scenes.SelectedIndex);
                scenes.SelectedIndex = 1;
            });
            Assert.Equal((Accion.CODE_JUMP, 1), (jump.Code, jump.JumpCell));
        });

        [Fact]
        public void DmxEditorSavesTheFixedColourThatSoltarSendsAndTheTwoColours() => Sandbox.OnUi(() =>
        {
            Install(new[] { Scene("A") });
            Accion colour = Edit(new FormEditAccionDMX(), new Accion("dmx", Accion.CODE_DMX, 0), e =>
            {
                // A new DMX action opens in manual mode.
                Assert.True(Get<RadioButton>(e, "radioButtonManual").Checked);
                Get<Button>(e, "buttonColor").BackColor = Color.FromArgb(255, 0, 0);
            });
            Assert.Equal((Accion.CODE_DMX, 0, Color.FromArgb(255, 0, 0).ToArgb()), (colour.Code, colour.Duration, colour.ColorRGB.Color.ToArgb()));
            int mark = output.ToString().Length;
            colour.Soltar();
            // The saved red is printed by Soltar as its bytes in hex.
            Assert.Contains(": FF-00-00", Printed(mark));

            Accion two = Edit(new FormEditAccionDMX(), colour, e =>
            {
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), Get<Button>(e, "buttonColor").BackColor.ToArgb());
                Get<RadioButton>(e, "radioButtonIntermittency").Checked = true;
                When<FormEditAccionDMXTwoColors>(t =>
                {
                    // The two-colour dialog opens with a first wait of 1000.
                    Assert.Equal(1000, Get<NumericUpDown>(t, "numericUpDownWait1").Value);
                    Get<Button>(t, "buttonColor2").BackColor = Color.Blue;
                    Get<NumericUpDown>(t, "numericUpDownWait2").Value = 300;
                    Get<NumericUpDown>(t, "numericUpDownTrans1").Value = 200;
                    Press(t, "buttonOK");
                });
                // The handler above is queued first, because this button opens the two-colour
                // dialog modally.
                Press(e, "buttonColor6");
            });
            Assert.True(two.DMXIntermittency);
            // The saved first colour is black, not the earlier fixed red.
            Assert.Equal((Color.Black.ToArgb(), Color.Blue.ToArgb()), (two.TransColor1.Color.ToArgb(), two.TransColor2.Color.ToArgb()));
            Assert.Equal((1000m, 300m, 200m, 0m), (two.TimeWaitColor1, two.TimeWaitColor2, two.TimeTransColor1, two.TimeTransColor2));
        });

        [Fact]
        public void MultimediaEditorReopensStoredMediaOnTheirOwnPanelsAndSavesThemUnchanged() => Sandbox.OnUi(() =>
        {
            Install(new[] { Scene("A") });
            var image = new Accion("image", Accion.CODE_VLC, 0) { Playlist = "/media/sea.png", MediaAdjust = Media.MultimediaAdjust.stretch, MediaScreen = Media.MultimediaScreen.secondary, BannerImageSource = "/media/moved-banner.png" };
            Accion saved = Edit(new FormEditAccionMultimedia(), image, e =>
            {
                // A .png playlist reopens on the image panel, and the fields the editor does not
                // show are saved unchanged.
                Assert.True(Get<Panel>(e, "pnlImage").Visible);
                Assert.Equal("/media/sea.png", Get<TextBox>(e, "tbImage").Text);
            });
            Assert.Equal(("/media/sea.png", Media.MultimediaAdjust.stretch, Media.MultimediaScreen.secondary), (saved.Playlist, saved.MediaAdjust, saved.MediaScreen));
            Assert.Equal("/media/moved-banner.png", saved.BannerImageSource);

            var video = new Accion("video", Accion.CODE_VLC, 0) { Playlist = "/media/sea.mp4", Loop = true };
            saved = Edit(new FormEditAccionMultimedia(), video, e =>
            {
                Assert.True(Get<Panel>(e, "pnlVideo").Visible);
                When<FormEditVideoPlaylist>(v =>
                {
                    // The playlist dialog starts from the stored single video, and the added one
                    // is appended after it.
                    Assert.Equal(new[] { "/media/sea.mp4" }, v.Videos);
                    v.Videos.Add("/media/river.mp4");
                    Press(v, "buttonOK");
                });
                Press(e, "btnVideoBrowse");
            });
            Assert.Equal(new[] { "/media/sea.mp4", "/media/river.mp4" }, saved.videoPlaylist);
            Assert.True(saved.Loop);
            // Reopening with a playlist of two still shows the video panel and keeps both videos.
            saved = Edit(new FormEditAccionMultimedia(), saved, e => Assert.True(Get<Panel>(e, "pnlVideo").Visible));
            Assert.Equal(new[] { "/media/sea.mp4", "/media/river.mp4" }, saved.videoPlaylist);

            // A JPEG whose JFIF header gives no density (units 0, aspect 1:1), as ffmpeg and most libjpeg tools write it.
            string jpeg = Path.Combine(Sandbox.Root, "no-density.jpg");
            // The dialog opens on a folder with no pictures: Mono's file dialog may deadlock on closing while it draws thumbnails.
            Settings.Default.LastDirImg = Directory.CreateDirectory(Path.Combine(Sandbox.Root, "no-pictures")).FullName;
            using (var bitmap = new Bitmap(64, 48)) bitmap.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
            byte[] bytes = File.ReadAllBytes(jpeg);
            // Checks that the identifier sits at offset 6, so offset 13 holds the JFIF density
            // units, followed by the two 2-byte densities.
            Assert.Equal("JFIF", System.Text.Encoding.ASCII.GetString(bytes, 6, 4));
            // Sets units 0, X density 1 and Y density 1.
            new byte[] { 0, 0, 1, 0, 1 }.CopyTo(bytes, 13);
            File.WriteAllBytes(jpeg, bytes);
            var slides = new Accion("slides", Accion.CODE_VLC, 0) { Carrusel = new List<string> { "/a.png", "/b.png", "/c.png" }, ImgDuration = 4000 };
            saved = Edit(new FormEditAccionMultimedia(), slides, e =>
            {
                When<FormEditSlideshow>(w =>
                {
                    var list = Get<ListView>(w, "listView");
                    // a, b, c becomes b, a, c after the move down, then b, a once index 2 is
                    // removed; the picture added through the file dialog then comes third.
                    Select(list, 0);
                    Press(w, "buttonDown");
                    Select(list, 2);
                    Press(w, "buttonRemove");
                    When(f => f.GetType().Name == "DialogForm", d =>
                    {
                        // The file dialog is matched by its type name. Its editable combo is the
                        // file name box, which gets the full path before Open is clicked.
                        All(d).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = jpeg;
                        All(d).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    });
                    Press(w, "buttonAdd");
                    Assert.Equal(3, list.Items.Count);
                    Press(w, "buttonOK");
                });
                Press(e, "btnSlideshowBrowse");
                // Seconds in the box are saved as milliseconds: 6 becomes 6000.
                Get<NumericUpDown>(e, "nmcSlideshowTime").Value = 6;
            });
            Assert.Equal(new[] { "/b.png", "/a.png", jpeg }, saved.Carrusel);
            Assert.Equal(6000, saved.ImgDuration);

            saved = Edit(new FormEditAccionMultimedia(), new Accion("web", Accion.CODE_VLC, 0), e =>
            {
                // Index 5 is the type whose panel holds tbWeb; its text is saved as the Playlist.
                Get<ComboBox>(e, "cmbType").SelectedIndex = 5;
                Get<TextBox>(e, "tbWeb").Text = "http://localhost/page";
                Get<TextBox>(e, "txtBanner").Text = "Welcome";
            });
            Assert.Equal(("http://localhost/page", "Welcome"), (saved.Playlist, saved.BannerText));
        });

        [Fact]
        public void SoundEditorOrdersThePlaylistThatSoltarPlaysAndRecordingNeedsAMicrophone() => Sandbox.OnUi(() =>
        {
            Install(new[] { Scene("A") });
            string[] files = new[] { "one", "two", "old" }.Select(n => Path.Combine(Sandbox.Root, n + ".wav")).ToArray();
            foreach (string file in files) File.WriteAllBytes(file, new byte[0]);
            var sound = new Accion("sound", Accion.CODE_SOUND, 0) { audioPlaylist = new List<string> { files[0], files[1] }, Playlist = files[2] };
            Accion saved = Edit(new FormEditAccionSound(), sound, e =>
            {
                var list = Get<ListView>(e, "listViewSounds");
                // The stored single Playlist file is listed after the audio playlist, and it is
                // folded into audioPlaylist on save, leaving Playlist null.
                Assert.Equal(files, list.Items.Cast<ListViewItem>().Select(x => x.Text));
                // Moving "old" up gives one, old, two; removing index 0 leaves old, two.
                Select(list, 2);
                Press(e, "buttonUp");
                Select(list, 0);
                Press(e, "buttonRemove");
                Get<CheckBox>(e, "cbStopOthersSound").Checked = true;
                When<FormEditAudioRecord>(r =>
                {
                    Func<string> error = Answer("OK");
                    // With no microphone, recording shows an error box and OK stays disabled.
                    Press(r, "buttonRecord");
                    Assert.NotNull(error());
                    Assert.False(Get<Button>(r, "buttonOK").Enabled);
                    Press(r, "buttonCancel");
                });
                Press(e, "buttonRecordSonido");
            });
            Assert.Equal(new[] { files[2], files[1] }, saved.audioPlaylist);
            Assert.Equal((false, true, null), (saved.Loop, saved.KeepOtherSoundsAlive, saved.Playlist));
            int mark = output.ToString().Length;
            saved.Soltar();
            // Playback starts asynchronously; the first entry of the playlist, "old", is played.
            Sandbox.WaitFor(() => Printed(mark).Contains("MediaPlayer: play"));
            Assert.Contains("MediaPlayer: play " + files[2], Printed(mark));
        });

        [Fact]
        public void SpeechEditorStartsFromTheCellNameAndSoltarSaysTheText() => Sandbox.OnUi(() =>
        {
            // The name passed to the constructor fills the text box of a new speech action.
            Accion saved = Edit(new FormEditAccionSpeech("Kitchen"), new Accion("speech", Accion.CODE_SPEECH, 0), e =>
            {
                var text = Get<TextBox>(e, "txtBoxTxt2Speech");
                Assert.Equal("Kitchen", text.Text);
                text.Text = "Dinner is ready";
            });
            int mark = output.ToString().Length;
            saved.Soltar();
            Assert.Contains("says \"Dinner is ready\"", Printed(mark));
        });

        [Fact]
        public void IrEditorRecordsAndTestsThroughTheControllerAndSoltarSendsTheCode() => Sandbox.OnUi(() =>
        {
            // The CDV2_STANDIN variable names a file; the code written there is what recording is
            // expected to return.
            string codeFile = Environment.GetEnvironmentVariable("CDV2_STANDIN");
            File.WriteAllText(codeFile, "900,450,900");
            Accion saved = Edit(new FormEditAccionIR(), new Accion("ir", Accion.CODE_IR, 0), e =>
            {
                // Recording runs in the background, with OK disabled until it ends; Test becomes
                // enabled once a code has been captured.
                Press(e, "buttonGrabar");
                Assert.False(Get<Button>(e, "buttonOK").Enabled);
                Sandbox.WaitFor(() => Get<Button>(e, "buttonProbar").Enabled);
                int mark = output.ToString().Length;
                Press(e, "buttonProbar");
                Assert.Contains("IR 900,450,900", Printed(mark));
                // 0.5 s is saved as a Duration of 500.
                Get<RadioButton>(e, "radioButtonDuracionIR").Checked = true;
                Get<NumericUpDown>(e, "numericUpDownTIR").Value = 0.5m;
            });
            Assert.Equal((Accion.CODE_IR, 500), (saved.Code, saved.Duration));
            Assert.Equal(new[] { 900, 450, 900 }, saved.Ir.Par);
            int sent = output.ToString().Length;
            saved.Soltar();
            Assert.Contains("IR 900,450,900", Printed(sent));

            // With the variable unset, recording fails; finally restores it for the tests that
            // follow.
            Environment.SetEnvironmentVariable("CDV2_STANDIN", null);
            try
            {
                Edit(new FormEditAccionIR(), saved, e =>
                {
                    // The stored code keeps Test enabled from the start and after the failed
                    // recording.
                    Assert.True(Get<Button>(e, "buttonProbar").Enabled);
                    Func<string> error = Answer("OK");
                    Press(e, "buttonGrabar");
                    Sandbox.WaitFor(() => error() != null);
                    Assert.Equal(Resources.MsgBoxErrorGrabarIR, error());
                    Assert.True(Get<Button>(e, "buttonProbar").Enabled);
                    // A failed recording of the pair's half gives back that mode's buttons and OK.
                    Get<RadioButton>(e, "radioButtonParImparIR").Checked = true;
                    error = Answer("OK");
                    Press(e, "buttonGrabarPar");
                    Sandbox.WaitFor(() => error() != null);
                    Assert.Equal((true, true, false), (Get<Button>(e, "buttonGrabarPar").Enabled, Get<Button>(e, "buttonProbarPar").Enabled, Get<Button>(e, "buttonGrabar").Enabled));
                });
            }
            finally { Environment.SetEnvironmentVariable("CDV2_STANDIN", codeFile); }
        });

        [Fact]
        public void WaitRfDeviceAndRecognitionEditorsSaveWhatSoltarRuns() => Sandbox.OnUi(() =>
        {
            Usuario user = Usuario.Default();
            // Two devices share the name "TV" and differ in their action and code.
            user.RfDevices = new List<Device> { new Device { Name = "TV", Extra = "ON", Code = 30 }, new Device { Name = "TV", Extra = "OFF", Code = 31 } };
            Directory.CreateDirectory(App.PATH_USER);
            user.Save(App.FILE_USER);
            App.Instance.Reload();

            Accion wait = Edit(new FormEditAccionWait(), new Accion("wait", Accion.CODE_WAIT, 1000), e =>
            {
                // A stored 1000 shows as 1 s, and 2.5 is saved as 2500.
                Assert.Equal(1m, Get<NumericUpDown>(e, "numericUpDownDuration").Value);
                Get<NumericUpDown>(e, "numericUpDownDuration").Value = 2.5m;
            });
            Assert.Equal(("WAIT", 2500), (wait.Familia(), wait.Duration));

            Accion rf = Edit(new FormEditAccionRF(), new Accion("rf", 25, 0), e =>
            {
                Assert.Equal(25m, Get<NumericUpDown>(e, "numericUpDownCode").Value);
                Get<NumericUpDown>(e, "numericUpDownCode").Value = 12;
                // With Hold checked, code 12 is saved and sent as 140, followed by a stop line;
                // reopening the saved action keeps 140.
                Get<CheckBox>(e, "checkBoxHold").Checked = true;
            });
            int mark = output.ToString().Length;
            rf.Soltar();
            Assert.EndsWith("RF code 140\nCDv2 stand-in: RF stop\n", Printed(mark).Replace("\r", ""));
            Assert.True(Edit(new FormEditAccionRF(), rf, e => { }).Code == 140);

            Accion device = Edit(new FormEditAccionDevice(), new Accion("device", Accion.CODE_DEVICE, 0), e =>
            {
                var devices = Get<ComboBox>(e, "cbDevice");
                // The shared name is listed once, and its actions are listed in device order;
                // choosing OFF sends that device's code, 31.
                Assert.Equal(new[] { "TV" }, devices.Items.Cast<string>());
                devices.SelectedIndex = 0;
                var actions = Get<ComboBox>(e, "cbAction");
                Assert.Equal(new[] { "ON", "OFF" }, actions.Items.Cast<string>());
                actions.SelectedItem = "OFF";
            });
            mark = output.ToString().Length;
            device.Soltar();
            Assert.Contains("RF code 31", Printed(mark));
            Edit(new FormEditAccionDevice(), device, e => Assert.Equal("OFF", Get<ComboBox>(e, "cbAction").SelectedItem));

            Accion recognition = Edit(new FormEditAccionSpeechRecognition(), new Accion("sr", Accion.CODE_SPEECHRECOGNITION, 0), e =>
            {
                Assert.Equal(0, Get<ComboBox>(e, "cbMode").SelectedIndex);
                Get<ComboBox>(e, "cbMode").SelectedIndex = 2;
            });
            Assert.Equal(("SPEECHRECOGNITION", 2), (recognition.Familia(), recognition.RecognitionMode));
        });

        [Fact]
        public void ProximityWritesTheSceneOrCellCardAndSaysWhenThereIsNoReader() => Sandbox.OnUi(() =>
        {
            string card = Path.Combine(Sandbox.Root, "editor-card.bin");
            Escena a = Scene("A");
            Install(new[] { a });
            // With no card file named, the first write attempt shows the MsgProximityException
            // box.
            Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", null);
            try
            {
                Run(new FormEdit(), f =>
                {
                    Func<string> error = Answer("OK");
                    Press(f, "buttonProximityScene");
                    Assert.Equal(Resources.MsgProximityException, error());
                    Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", card);
                    // 1024 bytes laid out as 16 sectors of four 16-byte blocks; the first six
                    // bytes of each sector's last block, at (sector*4+3)*16, are set to 0xFF, e.g.
                    // offset 112 for sector 1.
                    var image = new byte[1024];
                    for (int sector = 0; sector < 16; sector++)
                        for (int i = 0; i < 6; i++) image[(sector * 4 + 3) * 16 + i] = 0xFF;
                    Func<string> written = Answer("OK");
                    // The card file is written only once the proximity dialog is showing.
                    When<FormProximity>(p => File.WriteAllBytes(card, image));
                    Press(f, "buttonProximityScene");
                    Sandbox.WaitFor(() => written() != null);
                    Assert.Equal(Resources.MsgProximityWritten, written());
                    // The scene's Rfid is expected as a little-endian UInt64 at offset 16, the
                    // second block.
                    Assert.Equal(a.Rfid, BitConverter.ToUInt64(File.ReadAllBytes(card), 16));
                    Press(f, "buttonCancelar");
                });
            }
            finally { Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", null); }
        });

        [Fact]
        public void ApplyWritesTheUserFileAndCancelDropsTheLaterEdits() => Sandbox.OnUi(() =>
        {
            Install(new[] { Scene("A") });
            Assert.Equal(DialogResult.Cancel, Run(new FormEdit(), f =>
            {
                Get<TextBox>(f, "textBoxNombreEscena").Text = "Applied";
                // Apply writes the file and disables itself until the next edit.
                Press(f, "buttonAplicar");
                Assert.False(Get<Button>(f, "buttonAplicar").Enabled);
                Get<TextBox>(f, "textBoxNombreEscena").Text = "Dropped";
                Press(f, "buttonCancelar");
            }));
            // Cancel returns Cancel and drops "Dropped", while the applied name stays on disk and
            // in a reloaded user.
            Assert.Equal("Applied", Saved.Escenas[0].Name);
            App.Instance.Reload();
            Assert.Equal("Applied", User.Escenas[0].Name);
        });
    }
}
