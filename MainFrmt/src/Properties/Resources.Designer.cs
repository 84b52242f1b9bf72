namespace MainFrmt.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MainFrmt.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap _00_02_ {
            get {
                object obj = ResourceManager.GetObject("(00,02)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_03_ {
            get {
                object obj = ResourceManager.GetObject("(00,03)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_06_ {
            get {
                object obj = ResourceManager.GetObject("(00,06)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_19_ {
            get {
                object obj = ResourceManager.GetObject("(00,19)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_20_ {
            get {
                object obj = ResourceManager.GetObject("(00,20)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_41_ {
            get {
                object obj = ResourceManager.GetObject("(00,41)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_43_ {
            get {
                object obj = ResourceManager.GetObject("(00,43)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_47_ {
            get {
                object obj = ResourceManager.GetObject("(00,47)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _00_49_ {
            get {
                object obj = ResourceManager.GetObject("(00,49)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _01_05_ {
            get {
                object obj = ResourceManager.GetObject("(01,05)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _01_10_ {
            get {
                object obj = ResourceManager.GetObject("(01,10)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _01_18_ {
            get {
                object obj = ResourceManager.GetObject("(01,18)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _01_29_ {
            get {
                object obj = ResourceManager.GetObject("(01,29)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _01_32_ {
            get {
                object obj = ResourceManager.GetObject("(01,32)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _01_34_ {
            get {
                object obj = ResourceManager.GetObject("(01,34)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _02_03_ {
            get {
                object obj = ResourceManager.GetObject("(02,03)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _02_10_ {
            get {
                object obj = ResourceManager.GetObject("(02,10)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _02_12_ {
            get {
                object obj = ResourceManager.GetObject("(02,12)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _02_40_ {
            get {
                object obj = ResourceManager.GetObject("(02,40)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _03_10_ {
            get {
                object obj = ResourceManager.GetObject("(03,10)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _03_37_ {
            get {
                object obj = ResourceManager.GetObject("(03,37)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _03_42_ {
            get {
                object obj = ResourceManager.GetObject("(03,42)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _04_43_ {
            get {
                object obj = ResourceManager.GetObject("(04,43)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _05_24_ {
            get {
                object obj = ResourceManager.GetObject("(05,24)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _05_36_ {
            get {
                object obj = ResourceManager.GetObject("(05,36)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _06_01_ {
            get {
                object obj = ResourceManager.GetObject("(06,01)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _06_09_ {
            get {
                object obj = ResourceManager.GetObject("(06,09)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _06_32_ {
            get {
                object obj = ResourceManager.GetObject("(06,32)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _06_37_ {
            get {
                object obj = ResourceManager.GetObject("(06,37)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _07_21_ {
            get {
                object obj = ResourceManager.GetObject("(07,21)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _07_24_ {
            get {
                object obj = ResourceManager.GetObject("(07,24)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _08_01_ {
            get {
                object obj = ResourceManager.GetObject("(08,01)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _09_02_ {
            get {
                object obj = ResourceManager.GetObject("(09,02)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _10_02_ {
            get {
                object obj = ResourceManager.GetObject("(10,02)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _10_04_ {
            get {
                object obj = ResourceManager.GetObject("(10,04)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _10_07_ {
            get {
                object obj = ResourceManager.GetObject("(10,07)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _10_07_1 {
            get {
                object obj = ResourceManager.GetObject("(10,07)1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _10_46_ {
            get {
                object obj = ResourceManager.GetObject("(10,46)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _11_08_ {
            get {
                object obj = ResourceManager.GetObject("(11,08)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _11_42_ {
            get {
                object obj = ResourceManager.GetObject("(11,42)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _12_22_ {
            get {
                object obj = ResourceManager.GetObject("(12,22)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _12_42_ {
            get {
                object obj = ResourceManager.GetObject("(12,42)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _13_44_ {
            get {
                object obj = ResourceManager.GetObject("(13,44)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _14_01_ {
            get {
                object obj = ResourceManager.GetObject("(14,01)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _14_37_ {
            get {
                object obj = ResourceManager.GetObject("(14,37)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _16_12_ {
            get {
                object obj = ResourceManager.GetObject("(16,12)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _16_49_ {
            get {
                object obj = ResourceManager.GetObject("(16,49)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _17_02_ {
            get {
                object obj = ResourceManager.GetObject("(17,02)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _17_10_ {
            get {
                object obj = ResourceManager.GetObject("(17,10)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _17_10____副本 {
            get {
                object obj = ResourceManager.GetObject("(17,10) - 副本", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _18_37_ {
            get {
                object obj = ResourceManager.GetObject("(18,37)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _19_23_ {
            get {
                object obj = ResourceManager.GetObject("(19,23)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _20_31_ {
            get {
                object obj = ResourceManager.GetObject("(20,31)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _22_18_ {
            get {
                object obj = ResourceManager.GetObject("(22,18)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _22_31_ {
            get {
                object obj = ResourceManager.GetObject("(22,31)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _23_46_ {
            get {
                object obj = ResourceManager.GetObject("(23,46)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _24_46_ {
            get {
                object obj = ResourceManager.GetObject("(24,46)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _25_43_ {
            get {
                object obj = ResourceManager.GetObject("(25,43)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _25_46_ {
            get {
                object obj = ResourceManager.GetObject("(25,46)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _26_01_ {
            get {
                object obj = ResourceManager.GetObject("(26,01)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _27 {
            get {
                object obj = ResourceManager.GetObject("27", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _28_34_ {
            get {
                object obj = ResourceManager.GetObject("(28,34)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _29_01_ {
            get {
                object obj = ResourceManager.GetObject("(29,01)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _29_14_ {
            get {
                object obj = ResourceManager.GetObject("(29,14)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _29_42_ {
            get {
                object obj = ResourceManager.GetObject("(29,42)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _30_31_ {
            get {
                object obj = ResourceManager.GetObject("(30,31)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _31_15_ {
            get {
                object obj = ResourceManager.GetObject("(31,15)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _33 {
            get {
                object obj = ResourceManager.GetObject("33", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _33_10_ {
            get {
                object obj = ResourceManager.GetObject("(33,10)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _33_22_ {
            get {
                object obj = ResourceManager.GetObject("(33,22)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _33_42_ {
            get {
                object obj = ResourceManager.GetObject("(33,42)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _35_34_ {
            get {
                object obj = ResourceManager.GetObject("(35,34)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _35_46_ {
            get {
                object obj = ResourceManager.GetObject("(35,46)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _36_12_ {
            get {
                object obj = ResourceManager.GetObject("(36,12)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _36_31_ {
            get {
                object obj = ResourceManager.GetObject("(36,31)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _37_05_ {
            get {
                object obj = ResourceManager.GetObject("(37,05)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _41_29_ {
            get {
                object obj = ResourceManager.GetObject("(41,29)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _41_44_ {
            get {
                object obj = ResourceManager.GetObject("(41,44)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _45_14_ {
            get {
                object obj = ResourceManager.GetObject("(45,14)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _45_40_ {
            get {
                object obj = ResourceManager.GetObject("(45,40)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _46_42_ {
            get {
                object obj = ResourceManager.GetObject("(46,42)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _47_28_ {
            get {
                object obj = ResourceManager.GetObject("(47,28)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _47_30_ {
            get {
                object obj = ResourceManager.GetObject("(47,30)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _47_35_ {
            get {
                object obj = ResourceManager.GetObject("(47,35)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _48_29_ {
            get {
                object obj = ResourceManager.GetObject("(48,29)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _57 {
            get {
                object obj = ResourceManager.GetObject("57", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _58 {
            get {
                object obj = ResourceManager.GetObject("58", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _59 {
            get {
                object obj = ResourceManager.GetObject("59", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _60 {
            get {
                object obj = ResourceManager.GetObject("60", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _82 {
            get {
                object obj = ResourceManager.GetObject("82", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap addanima {
            get {
                object obj = ResourceManager.GetObject("addanima", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap baogao {
            get {
                object obj = ResourceManager.GetObject("baogao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap clearall {
            get {
                object obj = ResourceManager.GetObject("clearall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cleartongdao {
            get {
                object obj = ResourceManager.GetObject("cleartongdao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap color_wheel {
            get {
                object obj = ResourceManager.GetObject("color_wheel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_pause_blue {
            get {
                object obj = ResourceManager.GetObject("control_pause_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_play_blue {
            get {
                object obj = ResourceManager.GetObject("control_play_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_stop_blue {
            get {
                object obj = ResourceManager.GetObject("control_stop_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap copy {
            get {
                object obj = ResourceManager.GetObject("copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cursor_mouse_move {
            get {
                object obj = ResourceManager.GetObject("cursor_mouse_move", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cut_markin {
            get {
                object obj = ResourceManager.GetObject("cut_markin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cut_markout {
            get {
                object obj = ResourceManager.GetObject("cut_markout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap donghua {
            get {
                object obj = ResourceManager.GetObject("donghua", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap door_out {
            get {
                object obj = ResourceManager.GetObject("door_out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dxf {
            get {
                object obj = ResourceManager.GetObject("dxf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap film_add {
            get {
                object obj = ResourceManager.GetObject("film_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap film_delete {
            get {
                object obj = ResourceManager.GetObject("film_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap film_go {
            get {
                object obj = ResourceManager.GetObject("film_go", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap film_goK {
            get {
                object obj = ResourceManager.GetObject("film_goK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap film_stop {
            get {
                object obj = ResourceManager.GetObject("film_stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap folder_go {
            get {
                object obj = ResourceManager.GetObject("folder_go", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap hong {
            get {
                object obj = ResourceManager.GetObject("hong", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap hong1 {
            get {
                object obj = ResourceManager.GetObject("hong1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap imageres_dll_I007a_0409 {
            get {
                object obj = ResourceManager.GetObject("imageres.dll_I007a_0409", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap inetcpl {
            get {
                object obj = ResourceManager.GetObject("inetcpl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap madetongdao {
            get {
                object obj = ResourceManager.GetObject("madetongdao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap magnifier_zoom_in {
            get {
                object obj = ResourceManager.GetObject("magnifier_zoom_in", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap magnifier_zoom_out {
            get {
                object obj = ResourceManager.GetObject("magnifier_zoom_out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap networkexplor23er {
            get {
                object obj = ResourceManager.GetObject("networkexplor23er", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap networkexplorer {
            get {
                object obj = ResourceManager.GetObject("networkexplorer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap networkexplorer333 {
            get {
                object obj = ResourceManager.GetObject("networkexplorer333", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap notepad_exe_I0002_0409 {
            get {
                object obj = ResourceManager.GetObject("notepad.exe_I0002_0409", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap pointer_16px_1074284_easyicon_net {
            get {
                object obj = ResourceManager.GetObject("pointer_16px_1074284_easyicon.net", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap pr {
            get {
                object obj = ResourceManager.GetObject("pr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap sca {
            get {
                object obj = ResourceManager.GetObject("sca", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap sd {
            get {
                object obj = ResourceManager.GetObject("sd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap text {
            get {
                object obj = ResourceManager.GetObject("text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tupian {
            get {
                object obj = ResourceManager.GetObject("tupian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
