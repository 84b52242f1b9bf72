/*
 * Checks the DXF reader, both DXF writers and the project save and load cycle against real files
 * in the temp folder. Small DXF texts are built from code and value pairs by Dxf and saved under
 * names from Temp. The writer tests read their own output back. The project test saves with
 * SaveProj, then empties the frame's lists and the shared NowParam dictionaries, and reloads
 * through Read so the checked values can only have come from the file. NowParam is static and
 * shared, so each test sets or produces the values it checks, and the project path is cleared at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Common;
using Decompose;
using MainFrmt;
using Xunit;

namespace Tests
{
    public class DxfAndProjectTests
    {
        private static string Temp(string name)
        {
            // Each file gets a dxfproj_ prefix in the system temp folder, so Temp("p.jsln") gives
            // <temp>\dxfproj_p.jsln. The side image checked later, Temp("p_back.png"), relies on
            // this same prefix.
            return Path.Combine(Path.GetTempPath(), "dxfproj_" + name);
        }

        private static string Dxf(params string[] pairs)
        {
            StringBuilder sb = new StringBuilder();
            // Arguments alternate group code and value, and each is written as its own CRLF-ended
            // line: Dxf("0", "EOF") gives "0\r\nEOF\r\n". With an odd count, pairs[i + 1] runs
            // past the end and throws.
            for (int i = 0; i < pairs.Length; i += 2) sb.Append(pairs[i]).Append("\r\n").Append(pairs[i + 1]).Append("\r\n");
            return sb.ToString();
        }

        // Circles become LEDs with their colour (own 62 code, or the layer's), Y is flipped,
        // the red line goes to the leader lines, the text keeps its label, and the bounds and
        // animation points come from the LEDs' extent.
        [Fact]
        public void ClassDxf_ReadsCirclesLinesAndText_FlippedWithBounds()
        {
            string path = Temp("a.dxf");
            // The layer table gives L3 colour 3. The first circle overrides it with its own 62 of
            // 5, the second has no 62 and takes 3 from L3, and the third sits on layer 0 with 62
            // of 1.
            File.WriteAllText(path, Dxf(
                "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER", "70", "1",
                "0", "LAYER", "2", "L3", "70", "0", "62", "3", "6", "CONTINUOUS", "0", "ENDTAB", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES",
                "0", "CIRCLE", "8", "L3", "62", "5", "10", "10", "20", "-20", "30", "0", "40", "2",
                "0", "CIRCLE", "8", "L3", "10", "30.5", "20", "-20", "30", "0", "40", "2",
                "0", "CIRCLE", "8", "0", "62", "1", "10", "10", "20", "-40", "30", "0", "40", "2",
                "0", "LINE", "8", "0", "62", "1", "10", "10", "20", "-20", "11", "0", "21", "0",
                "0", "LINE", "8", "0", "10", "10", "20", "-20", "11", "30.5", "21", "-20",
                "0", "TEXT", "8", "0", "10", "0", "20", "5", "40", "3", "1", "C1-P2",
                "0", "ENDSEC", "0", "EOF"));
            try
            {
                claReturn cr = new ClassDxf(path).Read();
                Assert.True(cr.bOK);
                Assert.Equal(3, cr.listLed.Count);
                Assert.Single(cr.listLine);
                Assert.Single(cr.listLineRed);
                Assert.Single(cr.listText);
                // Colours stay in file order: own code 5, layer colour 3, own code 1.
                Assert.Equal(new[] { 5, 3, 1 }, cr.listLed.ConvertAll(l => l.iColor).ToArray());
                ClassLED b = cr.listLed[1];
                // The file's Y of -20 reads as 20. LeftX and LeftY are the centre minus the
                // radius: 30.5 - 2 = 28.5 and 20 - 2 = 18.
                Assert.Equal(new[] { 30.5f, 20f, 2f, 28.5f, 18f }, new[] { b.CenterX, b.CenterY, b.Radiu, b.LeftX, b.LeftY });
                Assert.Equal(new[] { 10f, 20f, 30.5f, 20f }, new[] { cr.listLine[0].startX, cr.listLine[0].startY, cr.listLine[0].endX, cr.listLine[0].endY });
                // Only the LINE with code 62 set to 1 goes to listLineRed; the LINE without a
                // colour lands in listLine.
                Assert.True(cr.listLineRed[0].bRed);
                Assert.Equal(0f, cr.listLineRed[0].endY);
                Assert.Equal("C1-P2", cr.listText[0].strContent);
                // The text's Y of 5 in the file becomes -5 after the flip.
                Assert.Equal(-5f, cr.listText[0].startY);
                // Bounds are the LED extents: min X 10 - 2 = 8, min Y 20 - 2 = 18, max X 30.5 + 2
                // = 32.5, max Y 40 + 2 = 42. The size is 32.5 - 8 = 24.5 by 42 - 18 = 24.
                Assert.Equal(new[] { 8f, 18f, 32.5f, 42f, 24.5f, 24f }, new[] { NowParam.fMinX, NowParam.fMinY, NowParam.fMaxX, NowParam.fMaxY, NowParam.iWidth, NowParam.iHeight });
                // The animation point is the centre less the minimum bounds: 30.5 - 8 = 22.5 and
                // 20 - 18 = 2.
                Assert.Equal(new[] { 22.5f, 2f }, new[] { b.AniPointX, b.AniPointY });
            }
            finally { File.Delete(path); }
        }

        // A missing file gives null (the program shows "DXF读取失败！"); a group code that is not
        // a number is refused with the load error text; a coordinate that is not a number gives null.
        [Fact]
        public void ClassDxf_MissingFileOrMalformedEntity_IsRefused()
        {
            string path = Temp("bad.dxf");
            // The file does not exist yet, so Read returns null instead of a claReturn.
            Assert.Null(new ClassDxf(path).Read());
            try
            {
                // "x10" stands where a group code is expected, which gives a claReturn with bOK
                // false rather than null.
                File.WriteAllText(path, Dxf("0", "SECTION", "2", "ENTITIES", "0", "CIRCLE", "x10", "1", "0", "EOF"));
                claReturn cr = new ClassDxf(path).Read();
                Assert.False(cr.bOK);
                Assert.Equal("加载ＤＸＦ文件异常！", cr.tip);
                // Here the group codes are valid but X holds "abc". This path gives null, unlike
                // the bad group code above.
                File.WriteAllText(path, Dxf("0", "SECTION", "2", "ENTITIES", "0", "CIRCLE", "10", "abc", "40", "1", "0", "ENDSEC", "0", "EOF"));
                Assert.Null(new ClassDxf(path).Read());
            }
            finally { File.Delete(path); }
        }

        // The dot-matrix path writes the layout with CP.WriteDXF(..., "$") and reads JJtmp.tmp back
        // with ClassDxf; the module editor writes with DXFLibrary and reads with Read2. Both
        // readings must give back what was written.
        [Fact]
        public void WrittenDxf_ReadsBackTheSameLayout()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    ClassProject cp = App.Get<ClassProject>(mf, "CP");
                    List<ClassLED> leds = new List<ClassLED>();
                    // The LEDs sit at X 10, 30 and 50; only the first has a colour (5), the other
                    // two have 0.
                    for (int i = 0; i < 3; i++) leds.Add(new ClassLED { CenterX = 10 + 20 * i, CenterY = 15, Radiu = 4, iColor = i == 0 ? 5 : 0 });
                    // These next links are what come back as the two connecting lines checked
                    // below.
                    leds[0].next = leds[1];
                    leds[1].next = leds[2];
                    List<ClassLine> red = new List<ClassLine> { new ClassLine { startX = 10, startY = 15, endX = 0, endY = 0, bRed = true } };
                    List<ClassText> txt = new List<ClassText> { new ClassText { startX = 0, startY = 0, Height = 3, strContent = "C1-P1" } };
                    List<ClassLWPloyLine> lw = new List<ClassLWPloyLine> { new ClassLWPloyLine { Arr_Point = new[] { new Point(0, 0), new Point(60, 0), new Point(60, 30) } } };
                    ClassSpline sp = new ClassSpline { iColor = 2, isBihe = false };
                    sp.kongZhi.AddRange(new[] { new PointF(0, 5), new PointF(5, 9), new PointF(9, 5) });
                    sp.listJieDian.AddRange(new double[] { 0, 0, 0, 1, 1, 1 });
                    Assert.True(cp.WriteDXF(lw, leds, new List<ClassLine>(), red, txt, new List<ClassSpline> { sp }, "$"));
                    claReturn cr = new ClassDxf("JJtmp.tmp").Read();
                    // The temp output is removed before any assertion, so a failing check does not
                    // leave it in the working directory.
                    File.Delete("JJtmp.tmp");
                    Assert.Equal(new[] { 10f, 30f, 50f }, cr.listLed.ConvertAll(l => l.CenterX).ToArray());
                    Assert.All(cr.listLed, l => Assert.Equal(new[] { 15f, 4f }, new[] { l.CenterY, l.Radiu }));
                    // LEDs written with colour 0 read back with colour 7.
                    Assert.Equal(new[] { 5, 7, 7 }, cr.listLed.ConvertAll(l => l.iColor).ToArray());
                    Assert.Equal(2, cr.listLine.Count);
                    // listLine[1] is the link from leds[1] to leds[2]: (30, 15) to (50, 15).
                    Assert.Equal(new[] { 30f, 15f, 50f, 15f }, new[] { cr.listLine[1].startX, cr.listLine[1].startY, cr.listLine[1].endX, cr.listLine[1].endY });
                    Assert.Equal(15f, Assert.Single(cr.listLineRed).startY);
                    Assert.Equal("C1-P1", Assert.Single(cr.listText).strContent);
                    Assert.Equal(lw[0].Arr_Point, Assert.Single(cr.listLW).Arr_Point);
                    ClassSpline sp2 = Assert.Single(cr.listSP);
                    Assert.Equal(sp.kongZhi, sp2.kongZhi);
                    Assert.Equal(sp.listJieDian, sp2.listJieDian);
                    // iJie reads back as 3, which is 6 knots minus 3 control points. An open
                    // spline (isBihe false) is shown as 0.
                    Assert.Equal(new[] { 2, 3, 0 }, new[] { sp2.iColor, sp2.iJie, sp2.isBihe ? 1 : 0 });
                }

                // A module: entry LED (colour 1) wired to the exit LED (5), inside a frame.
                string mz = Temp("m.mz");
                using (FormMZ fm = new FormMZ())
                {
                    fm.Show();
                    List<ClassLED> leds = new List<ClassLED> { new ClassLED { CenterX = 30, CenterY = 30, Radiu = 6, iColor = 5 }, new ClassLED { CenterX = 18, CenterY = 30, Radiu = 6, iColor = 1 } };
                    leds[1].next = leds[0];
                    // iPt is 5, matching the five points, the last of which closes back on the
                    // first. The Y values are negative, as in a file before the flip.
                    ClassLWPloyLine frame = new ClassLWPloyLine { iPt = 5, Arr_Point = new[] { new Point(12, -24), new Point(12, -36), new Point(36, -36), new Point(36, -24), new Point(12, -24) } };
                    Assert.True(fm.WriteDXF(leds, frame, mz));
                    // ReadDXF is called by name; its results are taken from the form's listled and
                    // rtCurrent.
                    App.Call(fm, "ReadDXF", mz);
                    List<ClassLED> read = App.Get<List<ClassLED>>(fm, "listled");
                    Assert.Equal(new[] { 5, 1 }, read.ConvertAll(l => l.iColor).ToArray());
                    // Only next was set before writing, yet both directions come back as
                    // references between the objects that were read.
                    Assert.Same(read[0], read[1].next);
                    Assert.Same(read[1], read[0].previous);
                    // everything is shifted by the LEDs' top-left (12, 24), the frame with them
                    Assert.Equal(new[] { 18f, 6f }, new[] { read[0].CenterX, read[0].CenterY });
                    // The frame spans 36 - 12 = 24 by 36 - 24 = 12. After the shift by (12, 24),
                    // its corner sits at the origin.
                    Assert.Equal(new Rectangle(0, 0, 24, 12), App.Get<Rectangle>(fm, "rtCurrent"));
                }
                File.Delete(mz);
            });
        }

        // as the program opens a project: the path is set, then ReadProj; the LED sort runs after it
        private static void Read(MainFrame mf, ClassProject cp, string proj)
        {
            NowParam.strProjFile = proj;
            Assert.True(cp.ReadProj(proj));
            // Polls for up to 5000 ms until the frame's threadSort is no longer alive, so the
            // sorted layout is what gets checked.
            Ui.Wait(5000, () => !App.Get<System.Threading.Thread>(mf, "threadSort").IsAlive);
            Ui.Wait(100);
        }

        // A project saved with SaveProj (the form with background and pads) and read back with
        // ReadProj gives the layout with its wiring, controllers whose ports hold the very LEDs of
        // the layout, programmes with their zones, and the background; the short form keeps no
        // background.
        [Fact]
        public void Project_SavedAndReadBack_RestoresLayoutWiringProgrammesAndBackground()
        {
            // The background is a separate real file, so its path can be set on the frame and
            // later deleted to test recovery.
            string proj = Temp("p.jsln"), back = Temp("back.png");
            try
            {
                Ui.Run(() =>
                {
                    using (MainFrame mf = App.Start())
                    using (Bitmap bb = new Bitmap(40, 30))
                    {
                        bb.Save(back);
                        ClassProject cp = App.Get<ClassProject>(mf, "CP");
                        List<ClassLED> leds = new List<ClassLED>();
                        // Four LEDs of radius 4 in a 2 by 2 grid: (10,10), (30,10), (10,30),
                        // (30,30). Each animation point is its centre less 6.
                        for (int i = 0; i < 4; i++)
                            leds.Add(new ClassLED { CenterX = 10 + 20 * (i % 2), CenterY = 10 + 20 * (i / 2), Radiu = 4, AniPointX = 4 + 20 * (i % 2), AniPointY = 4 + 20 * (i / 2), Ani_Radiu = 4, iPortNo = 1, iControlID = 1, bLine = true, iSunXu = i });
                        // The chain 0→1→2→3 is linked in both directions before saving, so the
                        // reload can be compared link by link.
                        for (int i = 0; i < 3; i++) { leds[i].next = leds[i + 1]; leds[i + 1].previous = leds[i]; }
                        leds[0].bHead = true;
                        List<ClassText> txt = new List<ClassText> { new ClassText { startX = 0, startY = 0, Height = 3, strContent = "C1-P1", iPort = 1, iControlID = 1 } };
                        List<ClassLine> red = new List<ClassLine> { new ClassLine { startX = 10, startY = 10, endX = 0, endY = 0, bRed = true, bLine = true, iPort = 1, iControlID = 1 } };
                        ClassLWPloyLine lw = new ClassLWPloyLine { Head = leds[0], End = leds[3], Arr_Point = new[] { new Point(10, 10), new Point(30, 30) }, rt_s = new Rectangle(1, 2, 3, 4) };
                        lw.listLED.AddRange(leds);
                        ClassSpline sp = new ClassSpline();
                        sp.kongZhi.AddRange(new[] { new PointF(0, 5), new PointF(5, 9), new PointF(9, 5) });
                        sp.listJieDian.AddRange(new double[] { 0, 0, 0, 1, 1, 1 });
                        sp.KongZhiCount = 3;
                        sp.JieDianCount = 6;
                        // Preset bounds match the LEDs: 10 - 4 = 6, 30 + 4 = 34, and 34 - 6 = 28.
                        NowParam.fMinX = NowParam.fMinY = 6; NowParam.fMaxX = NowParam.fMaxY = 34; NowParam.iWidth = NowParam.iHeight = 28;
                        NowParam.fMinAnimationX = NowParam.fMinAnimationY = 6; NowParam.fMaxAnimationX = NowParam.fMaxAnimationY = 34;
                        NowParam.fAnimatiRadiu = 1;

                        LedLineInfo c1 = new LedLineInfo { iControlID = 1, iControlname = "K-8", iPortNum = 8, iPortLedNum = 1024, strValue = "07" };
                        // Port 1 gets a new list that holds the same LED objects; port 2 is kept
                        // empty to check that an empty port survives.
                        c1.dicPortLine[1] = new List<ClassLED>(leds);
                        c1.dicPortLine[2] = new List<ClassLED>();
                        NowParam.dicControlPortLine[1] = c1;
                        // Programme 0 is read through the indexer, so the started frame must
                        // already hold key 0.
                        AnimationList p0 = NowParam.dicAniationList[0];
                        p0.iZhenPin = 25;
                        p0.AnimationMain.strFileName = "a.tol";
                        p0.AnimationMain.listPlay.AddRange(new[] { 0, 2, 3 });
                        AnimationInfo zone = new AnimationInfo { strName = "Hi", TxtFont = new Font(FontFamily.GenericSansSerif, 12.5f, FontStyle.Bold), clTxt = Color.FromArgb(1, 2, 3), RectDisplay = new RectangleF(1.5f, 2, 30, 40), ptLocation = new Point(3, 4) };
                        ClassFullColor fc = new ClassFullColor { JG = 3 };
                        fc.dircr[5] = Color.FromArgb(255, 10, 20, 30);
                        zone.listFullColor.Add(fc);
                        p0.DicAniList[2] = zone;
                        NowParam.dicAniationList[1] = new AnimationList { iPlaySet = 2 };

                        // The frame fields get the same background path and pads that are passed
                        // to SaveProj.
                        App.Set(mf, "strFilePathBack", back);
                        App.Set(mf, "PadLeft", 2.5f);
                        App.Set(mf, "PadTop", 1.5f);
                        Assert.True(cp.SaveProj(new Bitmap(40, 30), 2.5f, 1.5f, leds, new List<ClassLine>(), red, txt, proj, new List<ClassLWPloyLine> { lw }, new List<ClassSpline> { sp }, true, 40, 30));

                        // Lists and shared dictionaries are emptied so that everything asserted
                        // after Read must come from the file.
                        App.Call(mf, "ClearAllList");
                        NowParam.dicControlPortLine.Clear();
                        NowParam.dicAniationList.Clear();
                        Read(mf, cp, proj);

                        List<ClassLED> lb = App.Get<List<ClassLED>>(mf, "listBitMap");
                        Assert.Equal(4, lb.Count);
                        // The LEDs keep their saved order: X values 10, 30, 10, 30.
                        Assert.Equal(new[] { 10f, 30f, 10f, 30f }, lb.ConvertAll(l => l.CenterX).ToArray());
                        for (int i = 0; i < 3; i++) { Assert.Same(lb[i + 1], lb[i].next); Assert.Same(lb[i], lb[i + 1].previous); }
                        Assert.True(lb[0].bHead);
                        LedLineInfo r1 = NowParam.dicControlPortLine[1];
                        Assert.Equal(new object[] { "K-8", 8, 1024, "07" }, new object[] { r1.iControlname, r1.iPortNum, r1.iPortLedNum, r1.strValue });
                        Assert.Equal(lb, r1.dicPortLine[1]);
                        // Controller ports hold the very layout objects, not equal copies.
                        Assert.Same(lb[2], r1.dicPortLine[1][2]);
                        Assert.Empty(r1.dicPortLine[2]);
                        // Only the two saved programme keys, 0 and 1, come back.
                        Assert.Equal(new[] { 0, 1 }, new List<int>(NowParam.dicAniationList.Keys).ToArray());
                        AnimationList a0 = NowParam.dicAniationList[0];
                        Assert.Equal(new object[] { 25, "a.tol" }, new object[] { a0.iZhenPin, a0.AnimationMain.strFileName });
                        Assert.Equal(new[] { 0, 2, 3 }, a0.AnimationMain.listPlay);
                        AnimationInfo z = a0.DicAniList[2];
                        Assert.Equal(new object[] { "Hi", 12.5f, FontStyle.Bold, Color.FromArgb(1, 2, 3), new RectangleF(1.5f, 2, 30, 40), new Point(3, 4) },
                            new object[] { z.strName, z.TxtFont.Size, z.TxtFont.Style, z.clTxt, z.RectDisplay, z.ptLocation });
                        // Compared through ToArgb, because Color equality also weighs how a colour
                        // was made, not just its value.
                        Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), z.listFullColor[0].dircr[5].ToArgb());
                        Assert.Equal(2, NowParam.dicAniationList[1].iPlaySet);
                        ClassLWPloyLine lw2 = Assert.Single(App.Get<List<ClassLWPloyLine>>(mf, "listLWDxf"));
                        // The polyline's Head and End resolve to the reloaded layout LEDs
                        // themselves.
                        Assert.Same(lb[0], lw2.Head);
                        Assert.Same(lb[3], lw2.End);
                        Assert.Equal(new Rectangle(1, 2, 3, 4), lw2.rt_s);
                        // Only the presence of gp after loading is checked, not its shape.
                        Assert.NotNull(Assert.Single(App.Get<List<ClassSpline>>(mf, "listSPDxf")).gp);
                        Assert.Equal("C1-P1", Assert.Single(App.Get<List<ClassText>>(mf, "listTextDxf")).strContent);
                        Assert.Equal(new object[] { back, 40, 30, 2.5f, 1.5f, true },
                            new object[] { App.Get<string>(mf, "strFilePathBack"), App.Get<int>(mf, "iwidBack"), App.Get<int>(mf, "iheiBack"), App.Get<float>(mf, "PadLeft"), App.Get<float>(mf, "PadTop"), App.Get<bool>(mf, "bMoZhu") });

                        // the background file gone: the image kept in the project is put beside it
                        File.Delete(back);
                        Read(mf, cp, proj);
                        string side = Temp("p_back.png");
                        // With the original image gone, it is recreated as the project file name
                        // without its extension plus "_back.png", in the same folder.
                        Assert.Equal(side, App.Get<string>(mf, "strFilePathBack"));
                        // The recreated image has the saved 40 by 30 size.
                        using (Bitmap sb = new Bitmap(side)) Assert.Equal(new Size(40, 30), sb.Size);
                        File.Delete(side);

                        // no background (either form of SaveProj): none comes back, no file is made
                        App.Set(mf, "strFilePathBack", "");
                        // The long form is used with zero pads and no polylines or splines; the
                        // background path was cleared just before.
                        Assert.True(cp.SaveProj(new Bitmap(40, 30), 0, 0, lb, new List<ClassLine>(), red, txt, proj, null, null, false, 0, 0));
                        Read(mf, cp, proj);
                        Assert.Equal("", App.Get<string>(mf, "strFilePathBack"));
                        // With no background saved, reading makes no side image.
                        Assert.False(File.Exists(side));
                        // The short form of SaveProj takes no bitmap, pads or size; after reading,
                        // the background values are empty or zero and the four LEDs remain.
                        Assert.True(cp.SaveProj(lb, new List<ClassLine>(), red, txt, proj, null, null, false));
                        Read(mf, cp, proj);
                        Assert.Equal(new object[] { "", 0, 0f, 4 }, new object[] { App.Get<string>(mf, "strFilePathBack"), App.Get<int>(mf, "iwidBack"), App.Get<float>(mf, "PadLeft"), App.Get<List<ClassLED>>(mf, "listBitMap").Count });
                    }
                });
            }
            finally
            {
                // The project path is static shared state; it is reset so later tests do not start
                // with this project set.
                NowParam.strProjFile = "";
                // File.Delete does not throw for a missing file, so this cleanup works however far
                // the test got.
                File.Delete(proj);
                File.Delete(back);
            }
        }

        // A missing project and one with a malformed LED are refused, leaving the open programmes as they were.
        [Fact]
        public void Project_MissingOrMalformedFile_IsRefused()
        {
            string proj = Temp("bad.jsln");
            NowParam.dicAniationList.Clear();
            // Seeds one programme so the test can show that failed reads leave it alone.
            NowParam.dicAniationList[0] = new AnimationList();
            // Built with a null argument; every read in this test is expected to fail.
            ClassProject cp = new ClassProject(null);
            // The file does not exist yet.
            Assert.False(cp.ReadProj(proj));
            // A version 1 project whose only LED has a non-numeric CenterX.
            File.WriteAllText(proj, "<Project Version=\"1\"><Param /><Leds><Led CenterX=\"abc\" /></Leds><Programs /></Project>");
            try { Assert.False(cp.ReadProj(proj)); }
            finally { File.Delete(proj); }
            // The single programme seeded above is still the only one after both refused reads.
            Assert.Single(NowParam.dicAniationList);
        }
    }
}
