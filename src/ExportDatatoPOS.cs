/*
 * Builds a POS text file from the open Revit document's levels, analytical floors, boundary
 * conditions and area and line loads, then asks the user where to save it. Revit runs the command
 * through Execute, which hands the UIApplication to Export. Export writes every line of the output
 * with Console.WriteLine while Console is redirected into a StringWriter. Sections come out in a
 * fixed order: level groups, version and model header, slab positions, support positions, then a
 * load section when any area, line or point loads exist. The level pass fills levelsNameId, and
 * the slab and line support passes look level names up there, so that pass must run first.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Revit.DB.Structure;
using System.Linq;
using Autodesk.Revit.DB.Structure.StructuralSections;

namespace Rvt_to_Pos
{
    /// <summary>
    /// Manual transaction mode leaves any transaction to the command itself. Export only reads
    /// elements and parameters and writes a file outside the model, so it opens none.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ExportDatatoPOS : IExternalCommand
    {
        private const int nom = 10;
        DisplayUnitType dut = DisplayUnitType.DUT_METERS;
        /// <summary>
        /// Maps a level's ElementId integer value to its group name; for example, the second
        /// collected level maps to "Уров-1". Only the level pass in Export fills it, using
        /// Dictionary.Add, which throws on a repeated key, so it must be empty when that pass
        /// starts. Slab and line support blocks read it with the indexer, which throws
        /// KeyNotFoundException when an element's level was never added, as in a model with no
        /// levels.
        /// </summary>
        private Dictionary<int, string> levelsNameId = new Dictionary<int, string>();
        /// <summary>
        /// Only the UIApplication is passed on; message and elements are not read, and the
        /// command's result is whatever Export returns.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return Export(revit.Application);
        }

        /// <summary>
        /// Export walks the document once per category, in the order the file needs. Every
        /// coordinate and thickness goes through Unit.CovertFromAPI and is then formatted with
        /// "0.###", which keeps at most three decimals: 2.5 prints "2.5", 3.14159 prints "3.142"
        /// and 4.0 prints "4". Its one return is Result.Succeeded, reached whether the user saves
        /// or cancels.
        /// </summary>
        public Result Export(UIApplication uiApp)
        {
            
            // ActiveUIDocument is read without a check, so Export expects a document to be open
            // when the command runs.
            UIDocument uidoc = uiApp.ActiveUIDocument;
            Document doc = uidoc.Document;
            // X and Y collect space-separated coordinate lists for one slab or one area load at a
            // time. Y_r keeps a slab's first Y so the outline can be closed. The same variables
            // serve both passes, so each section resets them before use.
            string X = "", Y = "", Y_r = "";
            // Massiv has two roles. In the slab pass it keeps the first outline point's X for
            // closing the polygon. In the area load pass it holds the first point's Z, which is
            // written as Hoehe.
            string Massiv = "";

            // Console output is redirected into this StringWriter until the text is built, so every
            // Console.WriteLine below appends to the file text rather than to a console. The order
            // of the WriteLine calls is the order of the file, so sections must not be moved.
            TextWriter consoleOut = Console.Out;
            // sw1 holds the whole file in memory; nothing reaches disk until the save dialog at
            // the end returns OK.
            StringWriter sw1 = new StringWriter();
            Console.SetOut(sw1);
            // The encoding declaration goes first so it is the file's opening line, ahead of
            // [Gruppen]. It matches the UTF8Encoding used when saving, which matters because group
            // names and labels contain Cyrillic text.
            Console.WriteLine("__MB_TEXT_ENCODING__=UTF-8");
            
            //Ищем в модели поверхностные нагрузки
            FilteredElementCollector collector_area = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(
               BuiltInCategory.OST_AreaLoads);
            //Ищем в модели линеные нагрузки
            FilteredElementCollector collector_linieLoad = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(
               BuiltInCategory.OST_LineLoads);
            //Ищем в модели точечные нагрузки
            FilteredElementCollector collector_pointload = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(
               BuiltInCategory.OST_PointLoads);
            //Ищем построению уровней
            FilteredElementCollector collector_Level = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(
                BuiltInCategory.OST_Levels);
            


            

            //Строим шапку POS файла корезь console
            if(collector_Level.GetElementCount() > 0)
            {          
                // The [Gruppen] section, with one group per level, is written only when the model
                // has levels. Without levels, the file goes straight from the encoding line to
                // [VERSION].
                Console.WriteLine("[Gruppen]");
                Console.WriteLine("  Anzeige =aller Gruppen");
                // The current group is fixed to "Уров-0", which is the name the loop below gives
                // the first collected level.
                Console.WriteLine("  Aktuelle Gruppe =Уров-0");

                //Достаем все уровни из модели, чтобы записать их в файл
                int t1 = 0;           
                // Levels are numbered in the order the collector yields them, and nothing here
                // sorts them by elevation, so "Уров-0" is whichever level comes first.
                foreach (Element i in collector_Level)
                {  
                    Console.WriteLine("  Уров-"+t1+"={");
                    Console.WriteLine("    Typ =Geschoss");
                    // Bezeichnung takes the level's name from DATUM_TEXT, while Kuerzel and the
                    // group key use the running index t1.
                    Console.WriteLine("    Bezeichnung ="+i.get_Parameter(BuiltInParameter.DATUM_TEXT).AsString());
                    Console.WriteLine("    Kuerzel =П"+t1);
                    Console.WriteLine("    Bemerkung =");
                    Console.WriteLine("    Sichtbarkeit =1");
                    Console.WriteLine("    Geschoss ={");
                    // Every level block gets Hoehe 0; only Niveau carries the elevation.
                    Console.WriteLine("      Hoehe =0");
                    // The elevation is converted from internal units to millimetres and divided by
                    // 1000 to give metres; for example 3200 mm becomes "3.2", and 0 stays "0".
                    Console.WriteLine("      Niveau =" + (Unit.CovertFromAPI(DisplayUnitType.DUT_MILLIMETERS, (i.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble())) / 1000).ToString("0.###"));
                    Console.WriteLine("    }");
                    Console.WriteLine("  }");
                    // Registering the id here lets later slab and line support blocks write
                    // "Gruppe =Уров-n" for their level. The name must be stored before t1 is
                    // incremented so it matches the block just written.
                    levelsNameId.Add(i.Id.IntegerValue, "Уров-" + t1);
                    t1 += 1;
                }                

               
            } 
              
            // The version block and the [Modell] header follow the groups. All their values are
            // fixed strings except the date and SubTyp.
            Console.WriteLine("[VERSION]");
            Console.WriteLine("  VERSION =8.18.0 MicroFe 2019.0600");
            Console.WriteLine("  VersionRevitConverter=2020");          
            var dt = DateTime.Today;
            // The date joins its numeric parts with colons and no zero padding, so a single-digit
            // day or month appears as one digit.
            Console.WriteLine("  Datum =" + dt.Day + ":" + dt.Month + ":" + dt.Year);
            Console.WriteLine("[Modell]");
            Console.WriteLine("  Typ =3");
            // SubTyp mirrors whether a [Gruppen] section was written: 0 when the model has no
            // levels, 1 when it has at least one.
            if(collector_Level.GetElementCount() == 0)
            {
                Console.WriteLine("  SubTyp =0");
            }
            else
            {
                Console.WriteLine("  SubTyp =1");
            }
            Console.WriteLine("  EingabeTyp =1");
            // The norm, load distribution and origin values through the end of [Modell] are
            // constants; nothing in the model changes them.
            Console.WriteLine("  NormBeton =17");
            Console.WriteLine("  NormHolz =7");
            Console.WriteLine("  NormStahl =7");
            Console.WriteLine("  LastverteilungsPosition =");
            Console.WriteLine("  LastverteilungsFlaeche =0");
            Console.WriteLine("  LastverteilungsVerfahren =0");
            Console.WriteLine("  LastverteilungsPersAlpha =330");
            Console.WriteLine("  LastverteilungsPersBeta =20");
            Console.WriteLine("  Baugeschichte =0");
            Console.WriteLine("  ModellIDBemessungstabelle =-1");
            Console.WriteLine("  Modellursprung ={");
            Console.WriteLine("    X =0.000000");
            Console.WriteLine("    Y =0.000000");
            Console.WriteLine("    Winkel =0.000000");
            Console.WriteLine("  }");
            // Everything from here up to the load section is a position under [Positionen]: first
            // one Decke block per analytical floor, then one Punktlager or Linienlager block per
            // point or line boundary condition.
            Console.WriteLine("[Positionen]");

            //Строим позиции
            FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(
                BuiltInCategory.OST_FloorAnalytical);
            // Slab blocks are numbered by kk from 1. The same number appears in StdBez "ПЛ-kk", in
            // the load field name and in PosIdent "ПЭПЛ-kk", so these stay in step for each slab.
            if (collector.GetElementCount() > 0)
            {
                int kk = 1;
                // Each element is used both as an AnalyticalModel, to reach its physical floor,
                // and as an AnalyticalModelSurface, for its outline and plane. The "as" casts give
                // null for an element that is not one, and the member calls on it would then
                // throw.
                foreach (Element i in collector)
                {
                    // Blocks nest by indentation and braces: each "={" line must be matched by a
                    // "}" line at the same depth further down. Any inserted or removed line has to
                    // keep those pairs balanced.
                    Console.WriteLine("  Decke ={");
                    Console.WriteLine("    Name =Плита");
                    Console.WriteLine("    VorlagenTyp =0");
                    Console.WriteLine("    Typ =Decke");
                    Console.WriteLine("    Material ={");
                    Console.WriteLine("      Typ =isotrop");
                    Console.WriteLine("      Dicke ={");
                    Console.WriteLine("        Typ =konstant");

                    /*get element from floor*/
                    AnalyticalModel am = i as AnalyticalModel;
                    // GetElementId returns the physical floor behind the analytical model, and
                    // thickness and level are read from that element rather than the analytical
                    // one.
                    Element e = doc.GetElement(am.GetElementId());
                    // d comes from the core thickness parameter and is formatted to at most three
                    // decimals, so a returned 0.2 prints "0.2" and 0.25 prints "0.25".
                    Console.WriteLine("        d =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS,
                            e.get_Parameter(BuiltInParameter.STRUCTURAL_FLOOR_CORE_THICKNESS).AsDouble()).ToString("0.###"));

                    Console.WriteLine("        Exzt =0");
                    Console.WriteLine("      }");
                    // The values from here to the end of the Material block are constants. Every
                    // slab gets the same E-Modul, Nue, Wichte and strength values, whatever its
                    // Revit material.
                    Console.WriteLine("      E-Modul1 =3e+07 kN/m2");
                    Console.WriteLine("      Nue1 =0.2");
                    Console.WriteLine("      Wichte =" + (27.5).ToString());
                    Console.WriteLine("      Schubverzerrung =1");
                    Console.WriteLine("      E-Modul2 =2.90323e+07 kN/m2");
                    Console.WriteLine("      Nue2 =0.193549");
                    Console.WriteLine("      Alpha1 =90");
                    Console.WriteLine("      fss =0");
                    Console.WriteLine("      fdp =0");
                    Console.WriteLine("      fSb =0");
                    Console.WriteLine("      fPl =0");
                    Console.WriteLine("      Zugfestigkeit =2600");
                    Console.WriteLine("      Druckfestigkeit =33000");
                    Console.WriteLine("      MaxDehnungZug =0.00015");
                    Console.WriteLine("      MaxDehnungDruck =0.022");
                    Console.WriteLine("      Mauerwerk =KS-XL 10 DM");
                    Console.WriteLine("      Starrkoerper =0");
                    Console.WriteLine("      Starrkoerpertyp =1");
                    Console.WriteLine("    }");
                    Console.WriteLine("    Generierung ={");
                    Console.WriteLine("      X =0.000000");
                    Console.WriteLine("      Y =0.000000");
                    // The slab's height comes from the elevation of the physical floor's level,
                    // not from the analytical surface. z is reused for Z here, for Hoehe and for
                    // the Oberflaeche origin.
                    Element levelElement = doc.GetElement(e.LevelId);
                    double z = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, (levelElement as Level).Elevation);
                    Console.WriteLine("      Z =" + z.ToString("0.###"));
                    // The generation spacing, radius, angle and division values are constants;
                    // only Z depends on the slab.
                    Console.WriteLine("      dr =0.500000");
                    Console.WriteLine("      ds =0.500000");
                    Console.WriteLine("      W =0.000000");
                    Console.WriteLine("      Radius =0.500000");
                    Console.WriteLine("      RadiusStart =0.500000");
                    Console.WriteLine("      Winkel =15.000000");
                    Console.WriteLine("      TeilungR =10");
                    Console.WriteLine("      TeilungS =10");
                    Console.WriteLine("      Typ =karthesisch");
                    Console.WriteLine("    }");
                    Console.WriteLine("    Bezeichnung ={");
                    Console.WriteLine("      Typ =Bezeichnung");
                    Console.WriteLine("      Stellung ={");
                    Console.WriteLine("        Typ =Standard");
                    Console.WriteLine("        Darstellung =Positionsname");
                    Console.WriteLine("      }");
                    Console.WriteLine("    }");
                    Console.WriteLine("    StdBez ="+"ПЛ-"+kk);

                    //Тип в соответствии с материалом
                    Console.WriteLine("    TypAlias =Перекрытие (железобетон)");

                    Console.WriteLine("    PositionIDBemessungstabelle =0");
                    // Unlike Z above, z is concatenated here without a format string. So 3.2
                    // prints "3.2", but a value such as 3.14159 prints every digit default double
                    // formatting gives.
                    Console.WriteLine("    Hoehe =" + z);
                    Console.WriteLine("    Aussteifung ={");
                    Console.WriteLine("      Aussteifungsbauteil =0");
                    Console.WriteLine("      AbminderungTyp =0");
                    Console.WriteLine("      Gerissen =0.400000");
                    Console.WriteLine("      Ungerissen =0.800000");
                    Console.WriteLine("      Manuell =1.000000");
                    Console.WriteLine("    }");
                    // The Gelenk block stays open while the outline loop below writes one "Seite"
                    // entry per sketch component, numbered Seite1, Seite2 and so on in outline
                    // order. It is closed after that loop.
                    Console.WriteLine("    Gelenk ={");

                    /*Находим контуры плит*/
                    // The sketch components give the slab's outline edges in order; each edge
                    // produces one "Seite" hinge block and one outline point.
                    IList<AnalyticalModelSketchComponent> profile = (i as AnalyticalModelSurface).GetAnalyticalModelSketchComponents();




                    // idx counts sketch components from 1, so it equals profile.Count() exactly on
                    // the last component, which is where the outline gets closed.
                    int idx = 1;
                    X = "";
                    Y = "";
                    Massiv = "";
                    foreach (AnalyticalModelSketchComponent pF in profile)
                    {
                        Console.WriteLine("      Seite" + idx + " ={");
                        Console.WriteLine("        Status =0");
                        Console.WriteLine("        Versatz =0");
                        Console.WriteLine("        Versatzwert =0");
                        Console.WriteLine("      }");
                        /*прохождение по плоскостям плит для получения контура*/
                        Element component = doc.GetElement(pF.GetComponentElementId());
                        //Get the location line of the wall
                        LocationCurve lc = component.Location as LocationCurve;
                        //Get the endpoints of the wall's location line
                        Curve c = lc.Curve;
                        // Only each edge's start point is taken. The first edge starts both lists
                        // and saves its start in Massiv and Y_r; middle edges append their starts;
                        // the last edge appends its start and then the saved first point again.
                        // For four edges starting at (0,0), (5,0), (5,4) and (0,4), X becomes "0 5
                        // 5 0 0" and Y becomes "0 0 4 4 0". A formatted number is never empty, so
                        // X is non-empty after the first edge.
                        if (X == "")
                        {
                            X = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).X).ToString("0.###");
                            Massiv = X;

                            Y = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Y).ToString("0.###");
                            Y_r = Y;
                        }
                        else
                        {
                            // This test picks the last component. With only one component it is
                            // never reached, because that component takes the first branch, and
                            // the lists hold just one point.
                            if (idx == profile.Count())
                            {
                                X += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).X).ToString("0.###");
                                Y += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Y).ToString("0.###");

                                X += " " + Massiv;
                                Y += " " + Y_r;
                            }
                            else
                            {
                                X += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).X).ToString("0.###");
                                Y += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Y).ToString("0.###");
                            }
                        }

                        idx += 1;
                    }
                    // This closes the Gelenk block. The X and Y lists are complete here and are
                    // written twice below, in Geometrie and in the load field's Geometrie.
                    Console.WriteLine("    }");
                    Console.WriteLine("    Geometrie ={");

                    //определение к какой поверхности принадлежит панель перекрытия и будет ячейка плана (горизонтальноая или вертикальная)
                    Plane p = (i as AnalyticalModelSurface).GetPlane();
                    XYZ xyz = p.Normal;
                    // Only a normal of exactly (0, 0, 1) is written as Polygon. A downward normal
                    // (0, 0, -1), a sloped or vertical plane, or components differing from those
                    // values by rounding all give Ebene.
                    if (xyz.X == 0 && xyz.Y == 0 && xyz.Z == 1)
                    {
                        Console.WriteLine("      Typ =Polygon");
                    }
                    else
                    {
                        Console.WriteLine("      Typ =Ebene");

                    }
                    Console.WriteLine("      X =" + X);
                    Console.WriteLine("      Y =" + Y);
                    Console.WriteLine("    }");
                    // The design block and its SP2012 sub-block hold fixed reinforcement and
                    // concrete class values, the same for every slab.
                    Console.WriteLine("    Bemessung-International ={");
                    Console.WriteLine("      SNIP-Norm ={");
                    Console.WriteLine("        hro =2.000000");
                    Console.WriteLine("        hso =3.000000");
                    Console.WriteLine("        hru =2.000000");
                    Console.WriteLine("        hsu =3.000000");
                    Console.WriteLine("        asgro =0.000000");
                    Console.WriteLine("        asgso =0.000000");
                    Console.WriteLine("        asgru =0.000000");
                    Console.WriteLine("        asgsu =0.000000");
                    Console.WriteLine("        Dro =16");
                    Console.WriteLine("        Dso =16");
                    Console.WriteLine("        Dru =16");
                    Console.WriteLine("        Dsu =16");
                    Console.WriteLine("        Dw =8");
                    Console.WriteLine("        SP2012 ={");
                    Console.WriteLine("          BetnClassStr =B 25");
                    Console.WriteLine("          ReinfClassStr =A 500");
                    Console.WriteLine("          ReinfClassWStr =A 240");
                    Console.WriteLine("          Gb =1.000000");
                    Console.WriteLine("          Gs =1.000000");
                    Console.WriteLine("          Mkrb =1.200000");
                    Console.WriteLine("          Mkrs =1.200000");
                    Console.WriteLine("          Mkrbw =1.000000");
                    Console.WriteLine("          Mkrsw =1.000000");
                    Console.WriteLine("          Acrc1 =0.400000");
                    Console.WriteLine("          Acrc2 =0.300000");
                    Console.WriteLine("          Diagramm =1");
                    Console.WriteLine("          CondCrack =0");
                    Console.WriteLine("          Moisture =0");
                    Console.WriteLine("        }");
                    Console.WriteLine("        Koernung =");
                    Console.WriteLine("        Wichte =0");
                    Console.WriteLine("      }");
                    Console.WriteLine("    }");
                    Console.WriteLine("    Oberflaeche ={");
                    Console.WriteLine("      Typ =Ebene");
                    Console.WriteLine("      Loks ={");
                    Console.WriteLine("        Typ =global");
                    // The local system origin is (0, 0, z), with z unformatted as for Hoehe.
                    Console.WriteLine("        Ursprung =0 0 " + z);
                    Console.WriteLine("      }");
                    Console.WriteLine("    }");
                    // The group is looked up by the physical floor's level id. The key exists only
                    // if the level pass collected that level; otherwise the indexer throws and the
                    // export stops before the save dialog.
                    Console.WriteLine("    Gruppe ="+ levelsNameId[e.LevelId.IntegerValue]);
                    Console.WriteLine("    Gruppen =");
                    Console.WriteLine("    Bauzustaende =");
                    // Each slab gets one load field whose polygon is the slab outline. Its load
                    // case is fixed to LF-2 and its name embeds kk, so the third slab gets
                    // "(ПЭПЛ-3)-1".
                    Console.WriteLine("    Lastfelder ={");
                    Console.WriteLine("      FELD-1 ={");
                    Console.WriteLine("        Lastfall-Typ =automatisch");
                    Console.WriteLine("        Nr =0");
                    Console.WriteLine("        Lastfall =LF-2");
                    Console.WriteLine("        Name =(ПЭПЛ-"+kk+")-1");
                    Console.WriteLine("        Geometrie ={");
                    Console.WriteLine("          Typ =Polygon");
                    Console.WriteLine("          X =" + X);
                    Console.WriteLine("          Y =" + Y);
                    Console.WriteLine("        }");
                    Console.WriteLine("      }");
                    Console.WriteLine("    }");
                    Console.WriteLine("    PosIdent ="+"ПЭПЛ-"+kk);
                    Console.WriteLine("  }");
                    // kk advances once per collected floor, so slab numbering has no gaps.
                    kk += 1;

                }

            }

            // Filtering by both category and class keeps only BoundaryConditions objects, which
            // lets the foreach cast each element to BoundaryConditions directly.
            FilteredElementCollector FEC = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(
                            BuiltInCategory.OST_BoundaryConditions).OfClass(typeof(BoundaryConditions));
            if (FEC.GetElementCount() > 0)
            {
                // j numbers line supports (ЛО-j and ПЭЛО-j) and t numbers point supports (ТО-t);
                // both start at 1.
                int j = 1;
                int t = 1;
                foreach (BoundaryConditions i in FEC)
                {
                    string s1, s2;
                    // Point and Line conditions each write a full position block; Area conditions
                    // write nothing.
                    switch (i.GetBoundaryConditionsType())
                    {
                        case BoundaryConditionsType.Point:
                            Console.WriteLine("  Punktlager ={");
                            Console.WriteLine("    Name =Шарнир");
                            Console.WriteLine("    VorlagenTyp =0");
                            Console.WriteLine("    Typ =Punktlager");
                            s1 = "";
                            s2 = "";
                            // Six fixity checks run in a fixed order: TransX, TransY, TransZ,
                            // RotX, RotY, RotZ. Each parameter read as 0 adds its name to s2 and
                            // one "Druck-/Zugfeder" to s1, joined by ", " after the first, so both
                            // lists always have the same number of entries. If TransX and RotZ are
                            // 0 and the rest are not, s2 is "TransX, RotZ" and s1 is
                            // "Druck-/Zugfeder, Druck-/Zugfeder". If none is 0, both stay empty.
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_X).AsInteger() == 0)

                            {
                                s2 = s2 + "TransX";
                                s1 = s1 + "Druck-/Zugfeder";
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Y).AsInteger() == 0)

                            {
                                // Only s2 is tested for emptiness; s1 is empty exactly when s2 is,
                                // because both grow in the same branches.
                                if (s2 == "")
                                {
                                    s2 = s2 + "TransY";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "TransY";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Z).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "TransZ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "TransZ";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_ROTATION_X).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "RotX";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "RotX";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Y).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "RotY";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "RotY";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Z).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "RotZ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "RotZ";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            Console.WriteLine("    Art =" + s1);
                            Console.WriteLine("    Fg =" + s2);
                            // Stiffnesses and orientation angles are written as zero for every
                            // point support.
                            Console.WriteLine("    Steifigkeiten =0, 0, 0, 0, 0, 0");
                            Console.WriteLine("    Richtung =global");
                            Console.WriteLine("    Winkel ={");
                            Console.WriteLine("      Alpha =0");
                            Console.WriteLine("      Beta =0");
                            Console.WriteLine("      Gamma =0");
                            Console.WriteLine("    }");
                            Console.WriteLine("    Bezeichnung ={");
                            Console.WriteLine("      Typ =Bezeichnung");
                            Console.WriteLine("      Stellung ={");
                            Console.WriteLine("        Typ =Standard");
                            Console.WriteLine("        Darstellung =Positionsname");
                            Console.WriteLine("      }");
                            Console.WriteLine("    }");
                            // StdBez and PosIdent both use "ТО-t", so a point support's label and
                            // identifier are the same string.
                            Console.WriteLine("    StdBez ="+"ТО-"+t);
                            Console.WriteLine("    TypAlias =Точечная опора");
                            Console.WriteLine("    PositionIDBemessungstabelle =0");
                            // The point's Z becomes Hoehe, and its X and Y become the Geometrie
                            // point, each formatted to at most three decimals.
                            Console.WriteLine("    Hoehe =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, i.Point.Z).ToString("0.###"));

                            Console.WriteLine("    Geometrie ={");
                            Console.WriteLine("      Typ =Punkt");
                            Console.WriteLine("      X =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, i.Point.X).ToString("0.###"));
                            Console.WriteLine("      Y =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, i.Point.Y).ToString("0.###"));
                            Console.WriteLine("    }");
                            Console.WriteLine("    Oberflaeche ={");
                            Console.WriteLine("      Typ =Ebene");
                            Console.WriteLine("      Loks ={");
                            Console.WriteLine("        Typ =global");
                            // Unlike slabs, point supports use a local origin of (0, 0, 0) and an
                            // empty Gruppe.
                            Console.WriteLine("        Ursprung =0 0 0");
                            Console.WriteLine("      }");
                            Console.WriteLine("    }");
                            Console.WriteLine("    Gruppe =");
                            Console.WriteLine("    Gruppen =");
                            Console.WriteLine("    Bauzustaende =");
                            Console.WriteLine("    PosIdent ="+"ТО-"+t);
                            Console.WriteLine("  }");
                            // t advances only here, so point supports are numbered 1, 2, 3 among
                            // themselves.
                            t++;
                            break;
                        case BoundaryConditionsType.Line:
                            
                            Console.WriteLine("  Linienlager ={");
                            Console.WriteLine("    Name =Шарнир");
                            Console.WriteLine("    VorlagenTyp =0");
                            Console.WriteLine("    Typ =Linienlager");
                            s1 = "";
                            s2 = "";
                            // The same six checks as for point supports build s1 and s2 here, so
                            // the two cases must be kept alike if the fixity mapping changes.
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_X).AsInteger() == 0)

                            {
                                s2 = s2 + "TransX";
                               
                                s1 = s1 + "Druck-/Zugfeder";
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Y).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "TransY";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "TransY";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Z).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "TransZ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "TransZ";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_ROTATION_X).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "RotX";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "RotX";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Y).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "RotY";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "RotY";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            if (i.get_Parameter(BuiltInParameter.STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Z).AsInteger() == 0)

                            {
                                if (s2 == "")
                                {
                                    s2 = s2 + "RotZ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                                else
                                {
                                    s2 = s2 + ", ";
                                    s2 = s2 + "RotZ";
                                    s1 = s1 + ", ";
                                    s1 = s1 + "Druck-/Zugfeder";
                                }
                            }
                            Console.WriteLine("    Art =" + s1);
                            Console.WriteLine("    Fg =" + s2);
                            Console.WriteLine("    Gen =0");

                            // Richtung is written only when the linear direction parameter reads
                            // 1; for any other value the block has no Richtung line at all.
                            if (i.get_Parameter(BuiltInParameter.BOUNDARY_LINEAR_DIRECTION_PARAM).AsInteger() == 1)
                            {
                                Console.WriteLine("    Richtung =global");
                            }
                            
                            Console.WriteLine("    Winkel =0");
                            // The Material, Belastung, Durchstanznachweis and design values of a
                            // line support are constants, identical for every line support.
                            Console.WriteLine("    Material ={");
                            Console.WriteLine("      Typ =Linienlager");
                            Console.WriteLine("      d =0.3");
                            Console.WriteLine("      h =3");
                            Console.WriteLine("      E-Modul =3e+07 kN/m2");
                            Console.WriteLine("      Steifigkeiten =0, 0, 0, 0");
                            Console.WriteLine("      E-Modul =3e+07 kN/m2");
                            Console.WriteLine("      Wichte =25");
                            Console.WriteLine("      Materialtyp =3");
                            Console.WriteLine("    }");
                            Console.WriteLine("    StdBez ="+"ЛО-"+j);
                            Console.WriteLine("    Bezeichnung ={");
                            Console.WriteLine("      Typ =Bezeichnung");
                            Console.WriteLine("      Stellung ={");
                            Console.WriteLine("        Typ =Standard");
                            Console.WriteLine("        Darstellung =Positionsname");
                            Console.WriteLine("      }");
                            Console.WriteLine("    }");
                            Console.WriteLine("    Belastung ={");
                            Console.WriteLine("      Eigengewicht =0");
                            Console.WriteLine("      g =0");
                            Console.WriteLine("      SonstigeStaendigeLast =0");
                            Console.WriteLine("    }");
                            Console.WriteLine("    Durchstanznachweis ={");
                            Console.WriteLine("      BetaAnfang =1.35");
                            Console.WriteLine("      BetaEnde =1.35");
                            Console.WriteLine("      LaengeAnfang =0.3");
                            Console.WriteLine("      LaengeEnde =0.3");
                            Console.WriteLine("    }");
                            Console.WriteLine("    TypAlias =ЛинейнОпора");
                            Console.WriteLine("    PositionIDBemessungstabelle =0");
                            // Hoehe is the constant 3 for every line support and is not derived
                            // from the host element.
                            Console.WriteLine("    Hoehe =3");
                            Console.WriteLine("    WandflaecheGenerieren =0");
                            Console.WriteLine("    Sturz ={");
                            Console.WriteLine("      Aktiv =0");
                            Console.WriteLine("      HoeheDeckeSturz =0");
                            Console.WriteLine("      HoeheBruestung =0");
                            Console.WriteLine("    }");
                            Console.WriteLine("    Bemessung-International ={");
                            Console.WriteLine("      SNIP-Norm ={");
                            Console.WriteLine("        hro =2.000000");
                            Console.WriteLine("        hso =3.000000");
                            Console.WriteLine("        hru =2.000000");
                            Console.WriteLine("        hsu =3.000000");
                            Console.WriteLine("        asgro =0.000000");
                            Console.WriteLine("        asgso =0.000000");
                            Console.WriteLine("        asgru =0.000000");
                            Console.WriteLine("        asgsu =0.000000");
                            Console.WriteLine("        Dro =16");
                            Console.WriteLine("        Dso =16");
                            Console.WriteLine("        Dru =16");
                            Console.WriteLine("        Dsu =16");
                            Console.WriteLine("        Dw =8");
                            Console.WriteLine("        SP2012 ={");
                            Console.WriteLine("          BetnClassStr =B 25");
                            Console.WriteLine("          ReinfClassStr =A 500");
                            Console.WriteLine("          ReinfClassWStr =A 240");
                            Console.WriteLine("          Gb =1.000000");
                            Console.WriteLine("          Gs =1.000000");
                            Console.WriteLine("          Mkrb =1.200000");
                            Console.WriteLine("          Mkrs =1.200000");
                            Console.WriteLine("          Mkrbw =1.000000");
                            Console.WriteLine("          Mkrsw =1.000000");
                            Console.WriteLine("          Acrc1 =0.400000");
                            Console.WriteLine("          Acrc2 =0.300000");
                            Console.WriteLine("          Diagramm =1");
                            Console.WriteLine("          CondCrack =0");
                            Console.WriteLine("          Moisture =0");
                            Console.WriteLine("        }");
                            Console.WriteLine("      }");
                            Console.WriteLine("    }");
                            Console.WriteLine("    Geometrie ={");
                            Console.WriteLine("      Typ =Linienzug");
                            // Only the curve's two end points are written, start first, so an arc
                            // support is exported as the straight segment between its ends. For a
                            // segment from (0,2) to (6,2), X reads "0 6" and Y reads "2 2".
                            Curve l = i.GetCurve();
                            Console.WriteLine("      X =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, l.GetEndPoint(0).X).ToString("0.###") + " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, l.GetEndPoint(1).X).ToString("0.###"));
                            Console.WriteLine("      Y =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, l.GetEndPoint(0).Y).ToString("0.###") + " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, l.GetEndPoint(1).Y).ToString("0.###"));
                           
                            Console.WriteLine("    }");
                            Console.WriteLine("    Oberflaeche ={");
                            Console.WriteLine("      Typ =Ebene");
                            Console.WriteLine("      Loks ={");
                            Console.WriteLine("        Typ =global");
                            Console.WriteLine("        Ursprung =0 0 0");
                            Console.WriteLine("      }");
                            Console.WriteLine("    }");
                            // The group comes from the level of the physical element behind the
                            // support's host analytical model. That level must be in levelsNameId,
                            // or the lookup throws.
                            AnalyticalModel wall = i.HostElement;
                            Element eA = doc.GetElement(wall.GetElementId());
                            Console.WriteLine("    Gruppe =" + levelsNameId[eA.LevelId.IntegerValue]);
                            Console.WriteLine("    Gruppen =");
                            Console.WriteLine("    Bauzustaende =");
                            Console.WriteLine("    Generierung ={");
                            Console.WriteLine("      vonRBSE =1");
                            Console.WriteLine("      bisRBSE =20");
                            Console.WriteLine("      vonRBKN =0");
                            Console.WriteLine("      bisRBKN =0");
                            Console.WriteLine("    }");

                            // StdBez uses "ЛО-j" and PosIdent uses "ПЭЛО-j", sharing the number j.
                            Console.WriteLine("    PosIdent =" +"ПЭЛО-"+j);
                            Console.WriteLine("  }");
                            break;
                        case BoundaryConditionsType.Area:
                            break;
                    }
                    // j advances after every boundary condition, point and area ones included,
                    // while t advances only for point supports. A point support followed by a line
                    // support therefore gives the line support the number 2.
                    j++;
                }
            }

            if (collector.GetElementCount() < 0)
            {
                int kk = 1;
                foreach (Element i in collector)
                {
                    AnalyticalModelSurface am = i as AnalyticalModelSurface;
                    if(am.HasOpenings())
                    {
                        Console.WriteLine("  Aussparung ={");
                        Console.WriteLine("    Name =Стандарт");
                        Console.WriteLine("    VorlagenTyp =0");
                        Console.WriteLine("    Typ =Aussparung");
                        Console.WriteLine("    Bezeichnung ={");
                        Console.WriteLine("      Typ =Bezeichnung");
                        Console.WriteLine("      Stellung ={");
                        Console.WriteLine("        Typ =Standard");
                        Console.WriteLine("        Darstellung =Positionsname");
                        Console.WriteLine("      }");
                        Console.WriteLine("    }");
                        Console.WriteLine("    StdBez =" +"ОТВ-"+kk);
                        Console.WriteLine("    Verteilung ={");
                        Console.WriteLine("      Aktiv =0");
                        Console.WriteLine("    }");
                        Console.WriteLine("    Verfahren =1");
                        Console.WriteLine("    Lastart =0");
                        Console.WriteLine("    Lastgeometrie =0");
                        Console.WriteLine("    Kantenwinkel =0");
                        Console.WriteLine("    Einflussbreite =0.000000");
                        Console.WriteLine("    WinkelFrei =0.000000");
                        Console.WriteLine("    TypAlias =Проем");
                        Console.WriteLine("    PositionIDBemessungstabelle =0");
                        Console.WriteLine("    Hoehe =3");
                        Console.WriteLine("    LVMitAbstand =0");
                        Console.WriteLine("    LVAbstand =0.000000");
                    }
                     
                }
            }

          
            // The load section is written when at least one area, line or point load exists. Area
            // loads come first, then line loads, each numbered by its own kk from 1.
            int allsize = collector_area.GetElementCount() + collector_linieLoad.GetElementCount() + collector_pointload.GetElementCount();
            if (allsize > 0)
            {
                Console.WriteLine("[Belastung]");
                if (collector_area.GetElementCount() > 0)
                {
                    int kk = 1;
                    foreach (Element i in collector_area)
                    {
                        Console.WriteLine("  Flaechenlast ={");
                        Console.WriteLine("    Name =Стандарт");
                        Console.WriteLine("    VorlagenTyp =0");
                        Console.WriteLine("    Typ =Flaechenlast");
                        Console.WriteLine("    Art =global");
                        // The load case number goes into "LF-n", so load case 3 gives "Lastfall
                        // =LF-3". The Last block below carries the constant F =-4.
                        LoadCase lc = (i as AreaLoad).LoadCase;
                        Console.WriteLine("    Lastfall =LF-"+lc.Number);
                        Console.WriteLine("    FG =3");
                        Console.WriteLine("    Gen =0");
                        Console.WriteLine("    Last ={");
                        Console.WriteLine("      Typ =Block");
                        Console.WriteLine("      F =-4");
                        Console.WriteLine("    }");
                        Console.WriteLine("    Flaechen =0 0");
                        Console.WriteLine("    Lastsummen =0 0");
                        Console.WriteLine("    Text =");
                        Console.WriteLine("    Bezeichnung ={");
                        Console.WriteLine("      Typ =Bezeichnung");
                        Console.WriteLine("      Stellung ={");
                        Console.WriteLine("        Typ =Standard");
                        Console.WriteLine("        Darstellung =Positionsname");
                        Console.WriteLine("      }");
                        Console.WriteLine("    }");
                        Console.WriteLine("    StdBez ="+"ПН-"+kk);
                        Console.WriteLine("    Windlast ={");
                        Console.WriteLine("      Aktiv =0");
                        Console.WriteLine("      Winddruck =0.500000");
                        Console.WriteLine("      AlphaMin =85.000000");
                        Console.WriteLine("      AlphaA =135.000000");
                        Console.WriteLine("      Cpomin =-2.200000");
                        Console.WriteLine("      Cpoh =-0.400000");
                        Console.WriteLine("    }");
                        Console.WriteLine("    TypAlias =Поверхностная нагрузка");
                        Console.WriteLine("    PositionIDBemessungstabelle =0");
                        // The loops are copied into a list because they are walked twice: once for
                        // the polygon and height, and again to write one LV-Linie block per edge.
                        List<CurveLoop> cL = (i as AreaLoad).GetLoops().ToList();
                        X = "";
                        Y = "";
                        Massiv = "";
                        // The polygon takes each curve's start point, and the last curve of each
                        // loop adds its end point too, which for a closed loop repeats the first
                        // point. For one loop through (0,0), (6,0), (6,3) and (0,3), X becomes "0
                        // 6 6 0 0" and Y becomes "0 0 3 3 0". Points of further loops go into the
                        // same strings with no separator between loops.
                        foreach(CurveLoop crvlp in cL)

                        {
                            // number restarts at 1 for each loop so it can be compared with that
                            // loop's curve count to find its last curve.
                            int number = 1;
                            foreach (Curve c in crvlp)
                            {
                                // The first point of the first loop starts the lists; Massiv takes
                                // the first point's Z value, and that value is written as Hoehe
                                // below.
                                if(X =="")
                                {
                                    X = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).X).ToString("0.###");
                                    Y = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Y).ToString("0.###");
                                    Massiv = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Z).ToString("0.###");
                                }
                                else
                                {
                                    if(number == crvlp.Count())
                                    {
                                        X += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).X).ToString("0.###");
                                        Y += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Y).ToString("0.###");
                                        X += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(1).X).ToString("0.###");
                                        Y += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(1).Y).ToString("0.###");
                                    }
                                    else
                                    {
                                        X += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).X).ToString("0.###");
                                        Y += " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Y).ToString("0.###");
                                    }

                                }


                                number += 1;
                            }
                        }
                        // Hoehe is the Z of the first point of the first loop, so a sloped load is
                        // written at the height of that one corner. With no curves at all, Massiv
                        // is still empty and the line reads "Hoehe =".
                        Console.WriteLine("    Hoehe =" + Massiv);

                        Console.WriteLine("    Windbereich =-1");
                        // The distribution and wind settings of area loads are constants, the same
                        // for every load.
                        Console.WriteLine("    Verteilung ={");
                        Console.WriteLine("      Aktiv =0");
                        Console.WriteLine("    }");
                        Console.WriteLine("    Verfahren =1");
                        Console.WriteLine("    Lastart =0");
                        Console.WriteLine("    Lastgeometrie =0");
                        Console.WriteLine("    Kantenwinkel =0");
                        Console.WriteLine("    Einflussbreite =0.000000");
                        Console.WriteLine("    WinkelFrei =0.000000");
                        Console.WriteLine("    LVMitAbstand =0");
                        Console.WriteLine("    LVAbstand =0.000000");
                        Console.WriteLine("    Geometrie ={");
                        //geometri
                        Console.WriteLine("      X =" + X);
                        Console.WriteLine("      Y =" + Y);
                        Console.WriteLine("    }");
                        Console.WriteLine("    Oberflaeche ={");
                        Console.WriteLine("      Typ =Ebene");
                        Console.WriteLine("      Loks ={");
                        Console.WriteLine("        Typ =global");
                        Console.WriteLine("        Ursprung =0 0 0");
                        Console.WriteLine("      }");
                        Console.WriteLine("    }");
                        Console.WriteLine("    Gruppe =");
                        Console.WriteLine("    Gruppen =");
                        Console.WriteLine("    Bauzustaende =");
                        // X and Y are reused here for single edges; the polygon strings were
                        // already written above, so overwriting them is harmless.
                        X = "";
                        Y = "";
                        foreach (CurveLoop crvlp in cL)
                        {
                            int number = 1;
                            foreach (Curve c in crvlp)
                            {
                                // Each edge gets its own LV-Linie block holding its two end
                                // points. number restarts per loop, so a load with two loops
                                // writes LV-Linie-1 once per loop.
                                Console.WriteLine("    LV-Linie-"+number+" ={");
                                Console.WriteLine("      Faktor =1.000000");
                                Console.WriteLine("      EinflussbreiteLinks =0.000000");
                                Console.WriteLine("      EinflussbreiteRechts =0.000000");
                                Console.WriteLine("      Einflussbreitenpoly =0");
                                Console.WriteLine("      PolygonOberflaeche ={");
                                Console.WriteLine("        Typ =Ebene");
                                Console.WriteLine("        Loks ={");
                                Console.WriteLine("          Typ =global");
                                Console.WriteLine("          Ursprung =0 0 0");
                                Console.WriteLine("        }");
                                Console.WriteLine("      }");

                                Console.WriteLine("      Geometrie ={");
                                Console.WriteLine("        Typ =Linienzug");
                                X = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).X).ToString("0.###") + " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(1).X).ToString("0.###");
                                Y = Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(0).Y).ToString("0.###") + " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, c.GetEndPoint(1).Y).ToString("0.###");
                                
                                Console.WriteLine("        X =" + X);
                                Console.WriteLine("        Y =" + Y);

                                Console.WriteLine("      }");

                                Console.WriteLine("      Oberflaeche ={");
                                Console.WriteLine("        Typ =Ebene");
                                Console.WriteLine("        Loks ={");
                                Console.WriteLine("          Typ =global");
                                Console.WriteLine("          Ursprung =0 0 0");
                                Console.WriteLine("        }");
                                Console.WriteLine("      }");
                                Console.WriteLine("    }");

                                number += 1;
                            }
                        }

                        // The ПН-kk label and the ПЭПН-kk identifier share kk, which advances once
                        // per area load.
                        Console.WriteLine("    PosIdent ="+"ПЭПН-"+kk);
                        Console.WriteLine("  }");




                        kk += 1;
                    }

                }
                // Line loads have their own kk, so the first line load is ЛН-1 even after several
                // area loads.
                if (collector_linieLoad.GetElementCount() > 0)
                {
                    int kk = 1;
                    foreach (Element i in collector_linieLoad)
                    {
                        Console.WriteLine("  Linienlast ={");
                        Console.WriteLine("    Name =Равномерная");
                        Console.WriteLine("    VorlagenTyp =0");
                        Console.WriteLine("    Typ =Linienlast");
                        // The load type parameter chooses Art: 1 gives "global projiziert", 0
                        // gives "global", and any other value writes no Art line.
                        int ldt1 = i.get_Parameter(BuiltInParameter.LINE_LOAD_TYPE_PARAM).AsInteger();
                        switch (ldt1)
                        {
                            case 1:
                                Console.WriteLine("    Art =global projiziert");
                                break;

                            case 0:
                                Console.WriteLine("    Art =global");
                                break;
                        }
                        Console.WriteLine("    Gen =0");
                        Console.WriteLine("    Laengen =0 0");
                        Console.WriteLine("    Lastsummen =0 0");
                        Console.WriteLine("    Text =");
                        Console.WriteLine("    Winkel =0");
                        Console.WriteLine("    Bezeichnung ={");
                        Console.WriteLine("      Typ =Bezeichnung");
                        Console.WriteLine("      Stellung ={");
                        Console.WriteLine("        Typ =Standard");
                        Console.WriteLine("        Darstellung =Positionsname");
                        Console.WriteLine("      }");
                        Console.WriteLine("    }");
                        Console.WriteLine("    StdBez ="+"ЛН-"+kk);
                        Console.WriteLine("    TypAlias =Линейная нагрузка");
                        Console.WriteLine("    PositionIDBemessungstabelle =0");
                        // Hoehe is the constant 3 for every line load and is not taken from the
                        // load's points.
                        Console.WriteLine("    Hoehe =3");
                        Console.WriteLine("    Windbereich =-1");
                        Console.WriteLine("    Lastabtrag ={");
                        Console.WriteLine("      Position =");
                        Console.WriteLine("      Lager =");
                        Console.WriteLine("      Aktiv =0");
                        Console.WriteLine("      Faktor =-1");
                        Console.WriteLine("    }");
                        Console.WriteLine("    Restlast =0");
                        Console.WriteLine("    Geometrie ={");
                        Console.WriteLine("      Typ =Linienzug");
                        // The line load's start and end points give the two-point Linienzug.
                        // LineLoad is reached through an "as" cast on each access, so an element
                        // that is not a LineLoad would throw here.
                        Console.WriteLine("      X =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, (i as LineLoad).StartPoint.X).ToString("0.###") + " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, (i as LineLoad).EndPoint.X).ToString("0.###"));
                        Console.WriteLine("      Y =" + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, (i as LineLoad).StartPoint.Y).ToString("0.###") + " " + Unit.CovertFromAPI(DisplayUnitType.DUT_METERS, (i as LineLoad).EndPoint.Y).ToString("0.###"));
                        
                        Console.WriteLine("    }");
                        Console.WriteLine("    Oberflaeche ={");
                        Console.WriteLine("      Typ =Ebene");
                        Console.WriteLine("      Loks ={");
                        Console.WriteLine("        Typ =global");
                        Console.WriteLine("        Ursprung =0 0 0");
                        Console.WriteLine("      }");
                        Console.WriteLine("    }");
                        Console.WriteLine("    Gruppe =");
                        Console.WriteLine("    Gruppen =");
                        Console.WriteLine("    Bauzustaende =");


                        Console.WriteLine("    Last ={");
                        Console.WriteLine("      L1 ={");
                        // Only the Z components of the two force vectors are written, divided by
                        // 1000 and formatted to three decimals: a Z of -5000 gives "-5" and -12345
                        // gives "-12.345". Their X and Y components are not written.
                        Console.WriteLine("        Wert1 =" + ((i as LineLoad).ForceVector1.Z / 1000).ToString("0.###"));
                        Console.WriteLine("        Wert2 =" + ((i as LineLoad).ForceVector2.Z / 1000).ToString("0.###"));
                        LoadCase lc = (i as LineLoad).LoadCase;
                        // The load case number becomes "LF-n", as for area loads.
                        Console.WriteLine("        Lastfall =LF-"+lc.Number);
                        Console.WriteLine("        FG =3");
                        Console.WriteLine("      }");
                        Console.WriteLine("    }");

                        Console.WriteLine("    PosIdent ="+"ПЭЛН-"+kk);
                        Console.WriteLine("    }");
                        kk += 1;
                    }
                }


            }
              
            
            // The text is built, so Console gets back the writer it had before the export.
            Console.SetOut(consoleOut);
            // The save dialog comes after Console is restored, so the text in sw1 is complete. The
            // filter offers only .pos files.
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

            saveFileDialog.Filter = "POS file (*.pos)|*.pos";
            // Any dialog result other than OK, such as Cancel, skips writing entirely, and the
            // command still reports success.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                TextWriter writer;
                // new UTF8Encoding() without arguments emits no byte-order mark, so the file
                // starts directly with the encoding line written first. StreamWriter with append
                // set to false replaces any existing file of that name.
                System.Text.Encoding encoding = new System.Text.UTF8Encoding();

                writer = new StreamWriter(saveFileDialog.FileName, false, encoding);
                // The whole buffered text is written in one call; the file's contents are whatever
                // was written to Console while it was redirected above.
                writer.Write(sw1.ToString());
                // Close flushes the buffered text to disk and releases the file.
                writer.Close();
            }

            return Result.Succeeded;
        }

      
       
       
    }

   
}
