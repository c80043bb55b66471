/*
 * Wraps a Crystal Reports layout that is embedded as a resource, so callers can create it with
 * new, give it data and hand it to a viewer. The engine finds the layout through the resource-name
 * overrides. Once the layout is loaded, the five Section properties return its sections by
 * position, first to fifth. Each overridden setter has an empty body, so assigning to it changes
 * nothing.
 */
namespace TestFormatApp {
    
    
    /// <summary>
    /// Summary description for CRtEmployeeDetails.
    /// </summary>
    public class CRtEmployeeDetails : CrystalDecisions.CrystalReports.Engine.ReportClass {
        
        public CRtEmployeeDetails() {
        }

        /// <summary>
        /// ResourceName and FullResourceName return fixed strings, so every instance loads the same
        /// .rpt layout. The full name adds the TestFormatApp namespace prefix to the file name.
        /// </summary>
        public override string ResourceName {
            get {
                return "CRtEmployeeDetails.rpt";
            }
            set {
            }
        }

        public override bool NewGenerator {
            get {
                return true;
            }
            set {
            }
        }

        public override string FullResourceName {
            get {
                return "TestFormatApp.CRtEmployeeDetails.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// These attributes hide the section from the property grid and keep it out of designer
        /// serialization, so it is never written into designer code.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                // Sections[0] through Sections[4] follow the order of the sections stored in the
                // report definition. Reordering sections in the layout changes what each of these
                // getters returns.
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
    }
}
