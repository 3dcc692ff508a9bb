/*
 * Gives WinForms dialogs a shared dark look: fixed grays for backgrounds, borders and text, a blue
 * accent for button hover and press, and the Segoe UI font. ApplyTheme sets the form's own colors,
 * font and icon, then hands its control collection to ApplyThemeToControls. That method styles
 * each control according to its type and calls itself on any control that has children, so
 * controls nested in panels are covered too. Controls added after the call are not restyled, so
 * callers run it once their layout is built.
 */
using System.Reflection;
using System.IO;

namespace VEGASQuickRender
{
    public static class ThemeHelper
    {
        public static readonly System.Drawing.Color DarkBackground = System.Drawing.Color.FromArgb(30, 30, 30);
        public static readonly System.Drawing.Color LightBackground = System.Drawing.Color.FromArgb(45, 45, 45);
        public static readonly System.Drawing.Color ButtonBackground = System.Drawing.Color.FromArgb(60, 60, 60);
        public static readonly System.Drawing.Color AccentColor = System.Drawing.Color.FromArgb(0, 122, 204);
        public static readonly System.Drawing.Color ForeColor = System.Drawing.Color.FromArgb(230, 230, 230);
        public static readonly System.Drawing.Color BorderColor = System.Drawing.Color.FromArgb(70, 70, 70);

        public static void ApplyTheme(System.Windows.Forms.Form form)
        {
            // A null form is ignored, and nothing is changed.
            if (form == null) return;
            
            // Configurar colores base del formulario
            form.BackColor = DarkBackground;
            form.ForeColor = ForeColor;
            form.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular);
            
            // Intentar asignar icono desde el ensamblado
            try
            {
                // The icon is taken from the file of the executing assembly only when that file
                // exists; any exception is swallowed, which leaves the form's existing icon in
                // place.
                string asmPath = Assembly.GetExecutingAssembly().Location;
                if (File.Exists(asmPath))
                {
                    form.Icon = System.Drawing.Icon.ExtractAssociatedIcon(asmPath);
                }
            }
            catch { }
            
            // Aplicar tema recursivamente a todos los controles
            ApplyThemeToControls(form.Controls);
        }

        public static void ApplyThemeToControls(System.Windows.Forms.Control.ControlCollection controls)
        {
            if (controls == null) return;
            
            // The checks run in order and the first type match wins, so a control gets exactly one
            // style; types that match none of them, such as Panel, keep their own appearance but
            // are still searched for children.
            foreach (System.Windows.Forms.Control ctrl in controls)
            {
                if (ctrl == null) continue;

                // Botones
                if (ctrl is System.Windows.Forms.Button btn)
                {
                    btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    btn.BackColor = ButtonBackground;
                    btn.ForeColor = ForeColor;
                    btn.FlatAppearance.BorderColor = BorderColor;
                    // Hover and pressed states both use the accent color, so a pressed button
                    // looks the same as a hovered one.
                    btn.FlatAppearance.MouseOverBackColor = AccentColor;
                    btn.FlatAppearance.MouseDownBackColor = AccentColor;
                    btn.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Bold);
                }
                // Desplegables
                else if (ctrl is System.Windows.Forms.ComboBox combo)
                {
                    combo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    combo.BackColor = LightBackground;
                    combo.ForeColor = ForeColor;
                    combo.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular);
                }
                // Cajas de texto
                else if (ctrl is System.Windows.Forms.TextBox textBox)
                {
                    textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    textBox.BackColor = LightBackground;
                    textBox.ForeColor = ForeColor;
                    textBox.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular);
                }
                // Checkboxes
                else if (ctrl is System.Windows.Forms.CheckBox checkbox)
                {
                    checkbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    checkbox.ForeColor = ForeColor;
                    // Checkbox text is bold, while text boxes, combo boxes and list boxes use the
                    // regular 9 pt face.
                    checkbox.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Bold);
                }
                // Etiquetas
                else if (ctrl is System.Windows.Forms.Label label)
                {
                    label.ForeColor = ForeColor;
                    // The label keeps its size in points and is switched to Segoe UI; only a style
                    // of exactly Bold stays bold, so a Bold|Italic font compares unequal here and
                    // becomes Regular.
                    if (label.Font.Style == System.Drawing.FontStyle.Bold) {
                        label.Font = new System.Drawing.Font("Segoe UI", label.Font.SizeInPoints, System.Drawing.FontStyle.Bold);
                    } else {
                        label.Font = new System.Drawing.Font("Segoe UI", label.Font.SizeInPoints, System.Drawing.FontStyle.Regular);
                    }
                }
                // CheckedListBoxes
                else if (ctrl is System.Windows.Forms.CheckedListBox checkList)
                {
                    checkList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    checkList.BackColor = LightBackground;
                    checkList.ForeColor = ForeColor;
                    checkList.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular);
                }
                
                // Recursividad para paneles y grupos
                if (ctrl.HasChildren && ctrl.Controls != null) {
                    // Recursion reaches any depth of nesting, for example a form's region panel
                    // and the checkboxes, labels and text boxes inside it.
                    ApplyThemeToControls(ctrl.Controls);
                }
            }
        }
    }
}
