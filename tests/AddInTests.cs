/*
 * Exercises the add-in from outside Revit with the stub API: the DLL's icons and manifest entries,
 * the ribbon command run over the sample model, the host program driven by the manifest, and a
 * small model written on the fly to check export rules. The commands open a settings form and a
 * save dialog that wait for a user, so each run goes through AnswerDialogs, whose WinForms timer
 * answers them from the same thread. Written files are checked with AssertLinesInOrder, which
 * needs the expected lines to appear in that order, not next to each other. Every output goes to a
 * fresh temp path from NewPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Rvt_to_Pos;
using Xunit;

// The dialogs run on the test's thread, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AddInTests
{
    /// <summary>
    /// The manifest and the sample model are read from beside the test assembly, so the build must
    /// copy both there.
    /// </summary>
    private static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string Manifest = Path.Combine(Output, "Rvt_to_Pos.addin");
    private static readonly string SampleModel = Path.Combine(Output, "sample-model.xml");

    [Fact]
    public void AddInDllHoldsTheIconsAndTheClassesItNames()
    {
        Assembly addIn = typeof(MainCommand).Assembly;
        foreach (int size in new[] { 24, 16 })
        {
            // Each icon must be an embedded PNG whose pixel size matches the number in its
            // resource name, 24 and then 16.
            using (Stream stream = addIn.GetManifestResourceStream("Rvt_to_Pos.Resources.StaDyKon_Icon" + size + ".png"))
            using (Image icon = Image.FromStream(stream))
            {
                Assert.Equal(ImageFormat.Png, icon.RawFormat);
                Assert.Equal(new Size(size, size), icon.Size);
            }
        }
        // The class the ribbon button is bound to, in the DLL the button's path names.
        Assert.True(typeof(IExternalCommand).IsAssignableFrom(addIn.GetType("Rvt_to_Pos.MainCommand", true)));

        XElement application = ManifestEntry("Application");
        // The manifest's Assembly entry must be the DLL's bare file name, since the host combines
        // it with the manifest's folder to load it.
        Assert.Equal(Path.GetFileName(addIn.Location), application.Element("Assembly").Value);
        Assert.True(typeof(IExternalApplication).IsAssignableFrom(addIn.GetType(application.Element("FullClassName").Value, true)));
    }

    [Fact]
    public void ConvertButtonWritesTheModelToTheFileChosen()
    {
        string path = NewPath();
        string message = "";
        ExternalCommandData data = new ExternalCommandData(new UIApplication(Document.Load(SampleModel)));
        Result result = AnswerDialogs(path, "Save", () => new MainCommand().Execute(data, ref message, new ElementSet()));

        Assert.Equal(Result.Succeeded, result);
        byte[] bytes = File.ReadAllBytes(path);
        // 0xEF would be the first byte of a UTF-8 byte order mark, so the file must start without
        // one.
        Assert.NotEqual(0xEF, bytes[0]);
        string text = Encoding.UTF8.GetString(bytes);
        // Lengths such as 3.048 and 6.096 are 10 and 20 feet in meters (times 0.3048); only the
        // order of these lines is checked, so others may lie between them.
        AssertLinesInOrder(text,
            "__MB_TEXT_ENCODING__=UTF-8",
            "[Gruppen]",
            "  Уров-0={", "    Bezeichnung =Level 1", "      Niveau =0",
            "  Уров-1={", "    Bezeichnung =Level 2", "      Niveau =3.048",
            "  SubTyp =1",
            "  Decke ={", "        d =0.152", "      Z =3.048", "    Hoehe =3.048",
            "      Typ =Polygon", "      X =0 6.096 6.096 0 0", "      Y =0 0 3.048 3.048 0",
            "        Ursprung =0 0 3.048", "    Gruppe =Уров-1", "    PosIdent =ПЭПЛ-1",
            "  Decke ={", "    StdBez =ПЛ-2", "    Gruppe =Уров-0", "        Name =(ПЭПЛ-2)-1", "    PosIdent =ПЭПЛ-2",
            "  Punktlager ={", "    Art =Druck-/Zugfeder, Druck-/Zugfeder, Druck-/Zugfeder", "    Fg =TransX, TransY, TransZ",
            "    StdBez =ТО-1", "      X =0", "      Y =0",
            "  Linienlager ={", "    Fg =TransX, TransY, TransZ, RotX", "    Richtung =global", "    StdBez =ЛО-2",
            "      X =0 6.096", "      Y =0 0", "    Gruppe =Уров-1",
            "  Punktlager ={", "    StdBez =ТО-2", "      X =6.096", "    PosIdent =ТО-2",
            "[Belastung]",
            "  Flaechenlast ={", "    Lastfall =LF-3", "    Hoehe =3.048", "      X =0 6.096 6.096 0 0",
            "    LV-Linie-1 ={", "        X =0 6.096", "    LV-Linie-4 ={", "        Y =3.048 0",
            "  Linienlast ={", "    Art =global", "      X =0 6.096", "      Y =3.048 3.048",
            "        Wert1 =-4", "        Wert2 =-2", "        Lastfall =LF-3");
    }

    [Fact]
    public void ConvertButtonWritesNothingOnCancelAndFailsWithTheMessage()
    {
        string path = NewPath();
        string message = "";
        ExternalCommandData data = new ExternalCommandData(new UIApplication(Document.Load(SampleModel)));
        // Cancelling the save dialog still counts as success, but no file may appear at the path.
        Assert.Equal(Result.Succeeded, AnswerDialogs(path, "Cancel", () => new MainCommand().Execute(data, ref message, new ElementSet())));
        Assert.False(File.Exists(path));

        // Null command data makes Execute fail, and it must then leave a non-empty message.
        Assert.Equal(Result.Failed, new MainCommand().Execute(null, ref message, new ElementSet()));
        Assert.NotEqual("", message);
    }

    [Fact]
    public void HostRunsTheManifestCommandOnTheModel()
    {
        string path = NewPath();
        string command = ManifestEntry("Command").Element("FullClassName").Value;
        StringWriter printed = new StringWriter();
        // Set before Main runs, because Main keeps whatever writer Console.Out holds at its start
        // and prints its results through it.
        Console.SetOut(printed);
        // Main returns nothing, so the lambda returns 0 to fit AnswerDialogs' Func.
        AnswerDialogs(path, "Save", () => { RevitHost.Program.Main(new[] { Manifest, SampleModel, command }); return 0; });

        Assert.Contains(command + ": Succeeded", printed.ToString());
        Assert.Contains("OnShutdown: Succeeded", printed.ToString());
        AssertLinesInOrder(File.ReadAllText(path), "__MB_TEXT_ENCODING__=UTF-8", "  Decke ={", "  Linienlast ={");
    }

    [Fact]
    public void ExportFollowsTheRulesForSupportsLoadsAndMissingLevels()
    {
        string model = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        File.WriteAllText(model,
            "<Model><LoadCase Id='20' Number='1'/>" +
            "<BoundaryConditions Id='30' Type='Point' Point='0 0 10' STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_X='0'" +
            " STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Y='1' STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Z='1'" +
            " STRUCTURAL_BOUNDARY_CONDITION_ROTATION_X='1' STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Y='1' STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Z='0'/>" +
            "<BoundaryConditions Id='32' Type='Area'/>" +
            "<LineLoad Id='50' LoadCase='20' Start='0 0 0' End='10 0 0' ForceVector1='0 0 -1500' ForceVector2='0 0 -1500' LINE_LOAD_TYPE_PARAM='1'/></Model>");
        string path = NewPath();
        UIApplication uiApp = new UIApplication(Document.Load(model));
        Assert.Equal(Result.Succeeded, AnswerDialogs(path, "Save", () => new ExportDatatoPOS().Export(uiApp)));

        string text = File.ReadAllText(path);
        Assert.DoesNotContain("[Gruppen]", text);
        // Of the support's six flags the two set to 0, TransX and RotZ, are the ones listed in Fg,
        // each with one Art entry; the point's z of 10 gives Hoehe 3.048, and the force of -1500
        // gives Wert1 -1.5.
        AssertLinesInOrder(text, "  SubTyp =0", "    Art =Druck-/Zugfeder, Druck-/Zugfeder", "    Fg =TransX, RotZ", "    Hoehe =3.048",
            "    Art =global projiziert", "        Wert1 =-1.5", "        Lastfall =LF-1");
        // The area condition after the point support writes nothing.
        Assert.Contains("    PosIdent =ТО-1\n  }\n[Belastung]\n", text);
    }

    private static XElement ManifestEntry(string type)
    {
        return XDocument.Load(Manifest).Root.Elements("AddIn").Single(a => (string)a.Attribute("Type") == type);
    }

    private static string NewPath()
    {
        // A fresh name each call, so tests never read each other's files and the cancel test can
        // check that nothing was created.
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pos");
    }

    private static void AssertLinesInOrder(string text, params string[] expected)
    {
        // Split on '\n' only, so each expected string must match a whole line exactly, leading
        // spaces included.
        string[] lines = text.Split('\n');
        int at = 0;
        foreach (string line in expected)
        {
            // Each search starts just after the previous match, so a repeated fragment such as the
            // two Decke headers needs two separate lines; with the first match at 3, the next is
            // sought from 4.
            at = Array.IndexOf(lines, line, at);
            Assert.True(at >= 0, "not found in order: " + line);
            at++;
        }
    }

    /// <summary>
    /// Answers the dialogs as a user would, from a timer on the test's thread: clicks Export in
    /// the settings form, and in the save dialog types the path into the focused file name box and
    /// clicks the button named.
    /// </summary>
    private static T AnswerDialogs<T>(string path, string saveDialogButton, Func<T> run)
    {
        // Forms already clicked, so later ticks leave a form alone while its click is pending or
        // its dialog is still open.
        HashSet<Form> answered = new HashSet<Form>();
        // A WinForms timer ticks on this thread only while a message loop runs, which the open
        // dialogs provide.
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += delegate
            {
                // The newest open form is taken as the one waiting for an answer.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form == null || answered.Contains(form))
                    return;
                List<Control> controls = Descendants(form).ToList();
                // A focused combo box marks the save dialog; without one the form is taken for the
                // settings form and its Export button is sought.
                ComboBox fileName = controls.OfType<ComboBox>().FirstOrDefault(c => c.Focused);
                Button button = controls.OfType<Button>().FirstOrDefault(b => b.Text == (fileName == null ? "Export" : saveDialogButton));
                // No matching button yet: the form stays unanswered and a later tick tries again.
                if (button == null)
                    return;
                if (fileName != null)
                    fileName.Text = path;
                answered.Add(form);
                // Clicked from the message loop, so that the dialog it opens does not block the tick.
                form.BeginInvoke((Action)button.PerformClick);
            };
            timer.Start();
            // run executes on this thread; the timer is disposed once it returns, whether or not
            // every dialog was answered.
            return run();
        }
    }

    private static IEnumerable<Control> Descendants(Control parent)
    {
        // Depth first, each control before its own children, so controls nested at any depth are
        // searched.
        return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
