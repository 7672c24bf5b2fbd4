/*
 * Wraps a native library's material editor calls behind one lazily created instance. The first
 * read of Instance sets the Qt plugin path and runs the native global init, and the finalizer runs
 * the matching shutdown only if that init did not throw. Each public method throws while the init
 * flag is false; otherwise it forwards its arguments to the matching native function and returns
 * that function's integer code unchanged. A caller creates an editor to get a handle, then passes
 * that handle to initialise, result, resize and finally delete.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RevigoControls
{
    // Singleton class to provide access to useful functions from the Indigo SDK.
    public class IndigoSDKExtras
    {
        /// <summary>
        /// The library is loaded on the first call into it, so a missing library or entry point
        /// surfaces as an exception at that call, not at startup.
        /// </summary>
        [DllImport("indigo_sdk_extras.dll")]
        private static extern int sdk_extras_global_init();

        [DllImport("indigo_sdk_extras.dll")]
        private static extern int sdk_extras_global_shutdown();

        /// <summary>
        /// The native side writes the new editor's handle through info, and that handle is what the
        /// other editor calls take.
        /// </summary>
        [DllImport("indigo_sdk_extras.dll")]
        private static extern int create_material_editor(ref IntPtr info, IntPtr window_handle, int width, int height);

        [DllImport("indigo_sdk_extras.dll", CharSet = CharSet.Unicode)]
        private static extern int init_material_editor(IntPtr info, [MarshalAs(UnmanagedType.LPWStr)] string mat_xml);

        [DllImport("indigo_sdk_extras.dll")]
        private static extern int result_material_editor(IntPtr info, ref IntPtr result);

        [DllImport("indigo_sdk_extras.dll")]
        private static extern int resize_material_editor_widget(IntPtr info, int width, int height);

        [DllImport("indigo_sdk_extras.dll")]
        private static extern int delete_material_editor(IntPtr info);

        private static IndigoSDKExtras instance;

        /// <summary>
        /// True only if the native init call completed without throwing; every wrapper and the
        /// finalizer check it.
        /// </summary>
        private bool initialised;

        private IndigoSDKExtras()
        {
            // This is set before the native init call below, so the process environment already
            // holds it when that call runs: the plugins are looked for beside this library.
            System.Environment.SetEnvironmentVariable("QT_PLUGIN_PATH", System.IO.Path.GetDirectoryName(typeof(IndigoSDKExtras).Assembly.Location));

            try
            {
                sdk_extras_global_init();
                this.initialised = true;
            }
            catch (Exception e)
            {
                // The instance is still created and stored, so every later wrapper call throws
                // instead of reaching the native library.
                System.Windows.Forms.MessageBox.Show(e.Message);
                this.initialised = false;
            }
        }

        /// <summary>
        /// The static field keeps the instance reachable, so this runs only when the runtime
        /// finalizes it at shutdown, if at all.
        /// </summary>
        ~IndigoSDKExtras()
        {
            if (this.initialised)
                sdk_extras_global_shutdown();
        }

        public static IndigoSDKExtras Instance 
        {
            get 
            {
                if (instance == null)
                    instance = new IndigoSDKExtras();
                return instance;
            }
        }

        public int MaterialEditorCreate(ref IntPtr info, IntPtr window_handle, int width, int height)
        {
            if (!this.initialised)
            {
                throw new Exception("Indigo SDK was not initialised correctly.");
            }
            else
            {
                return create_material_editor(ref info, window_handle, width, height);
            }
        }

        public int MaterialEditorInitialise(IntPtr info, string mat_xml)
        {
            if (!this.initialised)
            {
                throw new Exception("Indigo SDK was not initialised correctly.");
            }
            else
            {
                return init_material_editor(info, mat_xml);
            }
        }


        public int MaterialEditorResult(IntPtr info, ref string result)
        {
            if (!this.initialised)
            {
                throw new Exception("Indigo SDK was not initialised correctly.");
            }
            else
            {
                // resultptr starts at zero; if the native call leaves it zero, PtrToStringUni
                // gives null, so result becomes null instead of keeping what was passed in.
                IntPtr resultptr = IntPtr.Zero;
                int retVal = result_material_editor(info, ref resultptr);
                result = Marshal.PtrToStringUni(resultptr);
                return retVal;
            }
        }

        public int MaterialEditorResize(IntPtr info, int width, int height)
        {
            if (!this.initialised)
            {
                throw new Exception("Indigo SDK was not initialised correctly.");
            }
            else
            {
                return resize_material_editor_widget(info, width, height);
            }
        }

        public int MaterialEditorDelete(IntPtr info)
        {
            if (!this.initialised)
            {
                throw new Exception("Indigo SDK was not initialised correctly.");
            }
            else
            {
                return delete_material_editor(info);
            }
        }

    }
}
