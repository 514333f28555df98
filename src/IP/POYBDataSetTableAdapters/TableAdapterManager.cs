/*
 * Holds one reference per table adapter and an optional shared database connection, each exposed
 * as a plain read-write property. The Connection getter works the connection out again on every
 * read. An explicitly assigned connection wins; otherwise it walks the adapter fields in a fixed
 * order and returns the first non-null connection an adapter holds, or null if none has one.
 * TableAdapterInstanceCount walks the same 84 fields in the same order and counts the ones that
 * are set. Assigning or clearing an adapter property therefore changes both what Connection can
 * fall back to and what the count reports, with no other bookkeeping.
 */
namespace IP.POYBDataSetTableAdapters {
    public partial class TableAdapterManager : global::System.ComponentModel.Component {

        /// <summary>
        /// Exposes the U_CV_SETTING_DATA adapter reference. The Editor attribute names the
        /// UITypeEditor the Visual Studio designer uses to pick an adapter for this property, and
        /// DebuggerNonUserCode makes the debugger step over both accessors. Neither attribute
        /// changes what the getter or setter do at run time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public U_CV_SETTING_DATATableAdapter U_CV_SETTING_DATATableAdapter {
            get {
                // Returns the stored reference unchanged. Nothing is created on demand, so the
                // result is null until an adapter has been assigned, and callers that use it
                // directly must allow for that.
                return this._u_CV_SETTING_DATATableAdapter;
            }
            set {
                // Stores the reference with no validation and no check against the other adapters'
                // connections. Null is accepted: it drops this adapter from the Connection
                // fallback chain, where it is the 75th candidate, and lowers
                // TableAdapterInstanceCount by one if a value was set before.
                this._u_CV_SETTING_DATATableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the USE_SET adapter reference with the same designer editor and debugger
        /// attributes as the other adapter properties. Its field is the 76th candidate in the
        /// Connection fallback chain, so its connection is only returned when the explicit
        /// connection and all 75 earlier adapters yield none.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public USE_SETTableAdapter USE_SETTableAdapter {
            get {
                // Plain field read, so two reads with no assignment in between return the same
                // object, or null if the property was never set.
                return this._uSE_SETTableAdapter;
            }
            set {
                // Replacing this adapter takes effect on the next Connection read and the next
                // count, because neither result is cached. Assigning an adapter whose own
                // connection is null leaves the fallback chain to look further down the list.
                this._uSE_SETTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the USE_SET_HIST adapter reference. It is the 77th candidate in the Connection
        /// fallback, just after USE_SET. If both adapters hold different connections, the USE_SET
        /// one is returned while USE_SET is assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public USE_SET_HISTTableAdapter USE_SET_HISTTableAdapter {
            get {
                // Returns whatever was last assigned, including null. No copy or wrapper is made,
                // so changes a caller makes through the returned adapter are visible to everything
                // else holding this manager.
                return this._uSE_SET_HISTTableAdapter;
            }
            set {
                // A null assignment is allowed and counts as "no adapter" everywhere in this
                // class. Both the fallback chain and the instance count test only this field for
                // null.
                this._uSE_SET_HISTTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the USE_SET_NO_SEQ adapter reference, 78th in the Connection fallback chain and
        /// 78th in the TableAdapterInstanceCount walk.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public USE_SET_NO_SEQTableAdapter USE_SET_NO_SEQTableAdapter {
            get {
                // Direct read of the backing field with no side effects, so it is cheap to call
                // repeatedly.
                return this._uSE_SET_NO_SEQTableAdapter;
            }
            set {
                // Setting this adapter does not give it the manager's connection, and does not
                // give the manager its connection. The only link is that the Connection getter may
                // later read this adapter's Connection when nothing earlier in the chain supplies
                // one.
                this._uSE_SET_NO_SEQTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the USER_OPR_LOG adapter reference, 79th in the Connection fallback chain.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public USER_OPR_LOGTableAdapter USER_OPR_LOGTableAdapter {
            get {
                // Returns the field as stored. The result is null whenever the property was never
                // set or was explicitly cleared.
                return this._uSER_OPR_LOGTableAdapter;
            }
            set {
                // Assigning here affects TableAdapterInstanceCount immediately. For example, with
                // 3 adapters set and this one null, assigning it raises the count to 4, and
                // assigning null again brings it back to 3.
                this._uSER_OPR_LOGTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the WH_TRK_BOX_SEQ adapter reference, 80th in the Connection fallback chain.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public WH_TRK_BOX_SEQTableAdapter WH_TRK_BOX_SEQTableAdapter {
            get {
                // Plain read; the getter never consults Connection or any other adapter.
                return this._wH_TRK_BOX_SEQTableAdapter;
            }
            set {
                // Stores the value as given. Re-assigning the same adapter is harmless, because
                // the count tests the field for null rather than tallying assignments.
                this._wH_TRK_BOX_SEQTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the WINDER_STATUS adapter reference, 81st in the Connection fallback chain.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public WINDER_STATUSTableAdapter WINDER_STATUSTableAdapter {
            get {
                // Returns the stored adapter, or null if none is set.
                return this._wINDER_STATUSTableAdapter;
            }
            set {
                // As with every adapter setter here, there is no event or notification. Code that
                // has already read Connection keeps the connection it received even if this
                // assignment would now change the getter's answer.
                this._wINDER_STATUSTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the WINDER_STATUS_DEF adapter reference, 82nd in the Connection fallback chain.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public WINDER_STATUS_DEFTableAdapter WINDER_STATUS_DEFTableAdapter {
            get {
                // Direct field read without side effects.
                return this._wINDER_STATUS_DEFTableAdapter;
            }
            set {
                // Null is accepted and removes this adapter from the chain and from the count. Any
                // other value is stored without inspecting its connection.
                this._wINDER_STATUS_DEFTableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the WORKSTATION_DATA adapter reference, 83rd in the Connection fallback chain.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public WORKSTATION_DATATableAdapter WORKSTATION_DATATableAdapter {
            get {
                // Returns the stored reference unchanged.
                return this._wORKSTATION_DATATableAdapter;
            }
            set {
                // Stores the reference. Because this adapter sits near the end of the chain, its
                // connection is reached only when the explicit connection and the 82 earlier
                // adapters all yield none.
                this._wORKSTATION_DATATableAdapter = value;
            }
        }
        
        /// <summary>
        /// Exposes the IP_Try adapter reference. It is the last of the 84 candidates in both the
        /// Connection fallback chain and the instance count, so its connection is the final one
        /// tried before the getter returns null.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft." +
            "VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public IP_TryTableAdapter IP_TryTableAdapter {
            get {
                // Plain read of the backing field, null until assigned.
                return this._iP_TryTableAdapter;
            }
            set {
                // Stores the reference without checks. Setting it is enough for Connection to fall
                // back to its connection, but only when no earlier source provides one.
                this._iP_TryTableAdapter = value;
            }
        }

        /// <summary>
        /// A boolean option stored on the manager. The accessors only keep and return the flag,
        /// with no validation, and nothing in the members here reads it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        public bool BackupDataSetBeforeUpdate {
            get {
                // Returns the stored flag, which is the field's current value; for a bool field
                // that has never been assigned, that is false.
                return this._backupDataSetBeforeUpdate;
            }
            set {
                // Any bool is accepted and stored as is; assigning it has no immediate effect on
                // the adapters or the connection.
                this._backupDataSetBeforeUpdate = value;
            }
        }

        /// <summary>
        /// Resolves the database connection for the whole set of adapters. Browsable(false) keeps
        /// it out of the designer's property grid, so it is set in code rather than through the
        /// designer. The getter keeps nothing between calls; every read repeats the checks below in
        /// order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.IDbConnection Connection {
            get {
                // An explicitly assigned connection always takes precedence, even when adapters
                // hold different connections. The getter does not check that they agree, so a
                // caller that sets this should make sure the adapters are meant to share it.
                if ((this._connection != null)) {
                    return this._connection;
                }
                // Fallback when no explicit connection is set: each adapter field is tested in a
                // fixed order, and an adapter counts only if it is assigned and its own Connection
                // is non-null. Example: with _connection null, _a_ACCOUNTTableAdapter null,
                // _a_EMAILTableAdapter set but holding no connection, and _a_HELPTableAdapter
                // holding connection C, the first two checks fail and the getter returns C.
                if (((this._a_ACCOUNTTableAdapter != null) 
                            && (this._a_ACCOUNTTableAdapter.Connection != null))) {
                    // Returning at the first match means later adapters are never asked. If
                    // several adapters hold different connections, which one comes back depends
                    // only on this order, so reordering these checks changes the result.
                    return this._a_ACCOUNTTableAdapter.Connection;
                }
                if (((this._a_EMAILTableAdapter != null) 
                            && (this._a_EMAILTableAdapter.Connection != null))) {
                    return this._a_EMAILTableAdapter.Connection;
                }
                // Same two-part test as above. Both conditions use short-circuit &&, so an
                // unassigned adapter is skipped without reading its Connection property.
                if (((this._a_HELPTableAdapter != null) 
                            && (this._a_HELPTableAdapter.Connection != null))) {
                    return this._a_HELPTableAdapter.Connection;
                }
                if (((this._a_LOCKTableAdapter != null) 
                            && (this._a_LOCKTableAdapter.Connection != null))) {
                    return this._a_LOCKTableAdapter.Connection;
                }
                if (((this._a_NEW_PROGRAMTableAdapter != null) 
                            && (this._a_NEW_PROGRAMTableAdapter.Connection != null))) {
                    return this._a_NEW_PROGRAMTableAdapter.Connection;
                }
                if (((this._a_PRIVTableAdapter != null) 
                            && (this._a_PRIVTableAdapter.Connection != null))) {
                    return this._a_PRIVTableAdapter.Connection;
                }
                if (((this._a_PRIV_ROLETableAdapter != null) 
                            && (this._a_PRIV_ROLETableAdapter.Connection != null))) {
                    return this._a_PRIV_ROLETableAdapter.Connection;
                }
                if (((this._a_PROGTableAdapter != null) 
                            && (this._a_PROGTableAdapter.Connection != null))) {
                    return this._a_PROGTableAdapter.Connection;
                }
                if (((this._a_UI_CMD_RESULT_LOGTableAdapter != null) 
                            && (this._a_UI_CMD_RESULT_LOGTableAdapter.Connection != null))) {
                    return this._a_UI_CMD_RESULT_LOGTableAdapter.Connection;
                }
                if (((this._a_UI_COMMAND_ONLINETableAdapter != null) 
                            && (this._a_UI_COMMAND_ONLINETableAdapter.Connection != null))) {
                    return this._a_UI_COMMAND_ONLINETableAdapter.Connection;
                }
                // The chain continues adapter by adapter in the same order used by
                // TableAdapterInstanceCount. Adding a new adapter means adding a matching check
                // both here and in the count so that the two stay in step.
                if (((this._cS_SWITCH_DEFTableAdapter != null) 
                            && (this._cS_SWITCH_DEFTableAdapter.Connection != null))) {
                    return this._cS_SWITCH_DEFTableAdapter.Connection;
                }
                if (((this._cUSTMER_ORDTableAdapter != null) 
                            && (this._cUSTMER_ORDTableAdapter.Connection != null))) {
                    return this._cUSTMER_ORDTableAdapter.Connection;
                }
                if (((this._dEGRAD_RECTableAdapter != null) 
                            && (this._dEGRAD_RECTableAdapter.Connection != null))) {
                    return this._dEGRAD_RECTableAdapter.Connection;
                }
                if (((this._dEGRAD_SETTableAdapter != null) 
                            && (this._dEGRAD_SETTableAdapter.Connection != null))) {
                    return this._dEGRAD_SETTableAdapter.Connection;
                }
                if (((this._dEGRAD_SET_LOGTableAdapter != null) 
                            && (this._dEGRAD_SET_LOGTableAdapter.Connection != null))) {
                    return this._dEGRAD_SET_LOGTableAdapter.Connection;
                }
                if (((this._dENNY_DEFTableAdapter != null) 
                            && (this._dENNY_DEFTableAdapter.Connection != null))) {
                    return this._dENNY_DEFTableAdapter.Connection;
                }
                if (((this._dEVICE_TABLETableAdapter != null) 
                            && (this._dEVICE_TABLETableAdapter.Connection != null))) {
                    return this._dEVICE_TABLETableAdapter.Connection;
                }
                if (((this._dOFFER_CALL_TYPESTableAdapter != null) 
                            && (this._dOFFER_CALL_TYPESTableAdapter.Connection != null))) {
                    return this._dOFFER_CALL_TYPESTableAdapter.Connection;
                }
                if (((this._dOFFER_CALLS_TABLETableAdapter != null) 
                            && (this._dOFFER_CALLS_TABLETableAdapter.Connection != null))) {
                    return this._dOFFER_CALLS_TABLETableAdapter.Connection;
                }
                if (((this._dOFFING_ID_SEQTableAdapter != null) 
                            && (this._dOFFING_ID_SEQTableAdapter.Connection != null))) {
                    return this._dOFFING_ID_SEQTableAdapter.Connection;
                }
                if (((this._dOFFING_RECTableAdapter != null) 
                            && (this._dOFFING_RECTableAdapter.Connection != null))) {
                    return this._dOFFING_RECTableAdapter.Connection;
                }
                if (((this._dUMMY_POSTableAdapter != null) 
                            && (this._dUMMY_POSTableAdapter.Connection != null))) {
                    return this._dUMMY_POSTableAdapter.Connection;
                }
                if (((this._fIV_RECTableAdapter != null) 
                            && (this._fIV_RECTableAdapter.Connection != null))) {
                    return this._fIV_RECTableAdapter.Connection;
                }
                if (((this._lABLE_SETTableAdapter != null) 
                            && (this._lABLE_SETTableAdapter.Connection != null))) {
                    return this._lABLE_SETTableAdapter.Connection;
                }
                if (((this._lB_STS_DEFTableAdapter != null) 
                            && (this._lB_STS_DEFTableAdapter.Connection != null))) {
                    return this._lB_STS_DEFTableAdapter.Connection;
                }
                if (((this._lINE_TYPE_TABLETableAdapter != null) 
                            && (this._lINE_TYPE_TABLETableAdapter.Connection != null))) {
                    return this._lINE_TYPE_TABLETableAdapter.Connection;
                }
                // Mid-chain candidates such as this one only matter when every earlier field is
                // null or has a null connection. A single shared connection set through the
                // property above bypasses them all.
                if (((this._lOT_DATATableAdapter != null) 
                            && (this._lOT_DATATableAdapter.Connection != null))) {
                    return this._lOT_DATATableAdapter.Connection;
                }
                if (((this._lOT_DATA_HISTTableAdapter != null) 
                            && (this._lOT_DATA_HISTTableAdapter.Connection != null))) {
                    return this._lOT_DATA_HISTTableAdapter.Connection;
                }
                if (((this._oFF_GRADE_DATA_DEFTableAdapter != null) 
                            && (this._oFF_GRADE_DATA_DEFTableAdapter.Connection != null))) {
                    return this._oFF_GRADE_DATA_DEFTableAdapter.Connection;
                }
                if (((this._oIL_RECTableAdapter != null) 
                            && (this._oIL_RECTableAdapter.Connection != null))) {
                    return this._oIL_RECTableAdapter.Connection;
                }
                if (((this._pACKING_LINE_MSG_LOGTableAdapter != null) 
                            && (this._pACKING_LINE_MSG_LOGTableAdapter.Connection != null))) {
                    return this._pACKING_LINE_MSG_LOGTableAdapter.Connection;
                }
                if (((this._pACKING_LINE_STSTableAdapter != null) 
                            && (this._pACKING_LINE_STSTableAdapter.Connection != null))) {
                    return this._pACKING_LINE_STSTableAdapter.Connection;
                }
                if (((this._pAK_DATA_DEFTableAdapter != null) 
                            && (this._pAK_DATA_DEFTableAdapter.Connection != null))) {
                    return this._pAK_DATA_DEFTableAdapter.Connection;
                }
                if (((this._pAK_MAT_DEFTableAdapter != null) 
                            && (this._pAK_MAT_DEFTableAdapter.Connection != null))) {
                    return this._pAK_MAT_DEFTableAdapter.Connection;
                }
                if (((this._pAK_MAT_SETTableAdapter != null) 
                            && (this._pAK_MAT_SETTableAdapter.Connection != null))) {
                    return this._pAK_MAT_SETTableAdapter.Connection;
                }
                if (((this._pAK_SETTableAdapter != null) 
                            && (this._pAK_SETTableAdapter.Connection != null))) {
                    return this._pAK_SETTableAdapter.Connection;
                }
                if (((this._pAK_SET_HISTTableAdapter != null) 
                            && (this._pAK_SET_HISTTableAdapter.Connection != null))) {
                    return this._pAK_SET_HISTTableAdapter.Connection;
                }
                if (((this._pAK_SET_NO_SEQTableAdapter != null) 
                            && (this._pAK_SET_NO_SEQTableAdapter.Connection != null))) {
                    return this._pAK_SET_NO_SEQTableAdapter.Connection;
                }
                if (((this._pAK_WRKTableAdapter != null) 
                            && (this._pAK_WRKTableAdapter.Connection != null))) {
                    return this._pAK_WRKTableAdapter.Connection;
                }
                if (((this._pAK_WRK_DETAILTableAdapter != null) 
                            && (this._pAK_WRK_DETAILTableAdapter.Connection != null))) {
                    return this._pAK_WRK_DETAILTableAdapter.Connection;
                }
                if (((this._pAK_WRK_DETAIL_HISTTableAdapter != null) 
                            && (this._pAK_WRK_DETAIL_HISTTableAdapter.Connection != null))) {
                    return this._pAK_WRK_DETAIL_HISTTableAdapter.Connection;
                }
                if (((this._pAK_WRK_HISTTableAdapter != null) 
                            && (this._pAK_WRK_HISTTableAdapter.Connection != null))) {
                    return this._pAK_WRK_HISTTableAdapter.Connection;
                }
                if (((this._pAK_WRK_RESULT_DEFTableAdapter != null) 
                            && (this._pAK_WRK_RESULT_DEFTableAdapter.Connection != null))) {
                    return this._pAK_WRK_RESULT_DEFTableAdapter.Connection;
                }
                if (((this._pAK_WRK_STS_DEFTableAdapter != null) 
                            && (this._pAK_WRK_STS_DEFTableAdapter.Connection != null))) {
                    return this._pAK_WRK_STS_DEFTableAdapter.Connection;
                }
                if (((this._pHI_RECTableAdapter != null) 
                            && (this._pHI_RECTableAdapter.Connection != null))) {
                    return this._pHI_RECTableAdapter.Connection;
                }
                if (((this._pOS_DATATableAdapter != null) 
                            && (this._pOS_DATATableAdapter.Connection != null))) {
                    return this._pOS_DATATableAdapter.Connection;
                }
                if (((this._pOS_DATA_HISTTableAdapter != null) 
                            && (this._pOS_DATA_HISTTableAdapter.Connection != null))) {
                    return this._pOS_DATA_HISTTableAdapter.Connection;
                }
                if (((this._pOS_DOFFTableAdapter != null) 
                            && (this._pOS_DOFFTableAdapter.Connection != null))) {
                    return this._pOS_DOFFTableAdapter.Connection;
                }
                // Each check reads the adapter's Connection property again when building the
                // return value. The object returned is whatever that property yields at that
                // moment, not a copy made here.
                if (((this._pOYB_DOFFTableAdapter != null) 
                            && (this._pOYB_DOFFTableAdapter.Connection != null))) {
                    return this._pOYB_DOFFTableAdapter.Connection;
                }
                if (((this._pOYB_SYSXTableAdapter != null) 
                            && (this._pOYB_SYSXTableAdapter.Connection != null))) {
                    return this._pOYB_SYSXTableAdapter.Connection;
                }
                if (((this._pROD_ID_SEQTableAdapter != null) 
                            && (this._pROD_ID_SEQTableAdapter.Connection != null))) {
                    return this._pROD_ID_SEQTableAdapter.Connection;
                }
                if (((this._pRODATTableAdapter != null) 
                            && (this._pRODATTableAdapter.Connection != null))) {
                    return this._pRODATTableAdapter.Connection;
                }
                if (((this._qC_CHK_RECTableAdapter != null) 
                            && (this._qC_CHK_RECTableAdapter.Connection != null))) {
                    return this._qC_CHK_RECTableAdapter.Connection;
                }
                if (((this._qCPOY_DATATableAdapter != null) 
                            && (this._qCPOY_DATATableAdapter.Connection != null))) {
                    return this._qCPOY_DATATableAdapter.Connection;
                }
                if (((this._rECHECK_SETTableAdapter != null) 
                            && (this._rECHECK_SETTableAdapter.Connection != null))) {
                    return this._rECHECK_SETTableAdapter.Connection;
                }
                if (((this._sHIFT_SETTableAdapter != null) 
                            && (this._sHIFT_SETTableAdapter.Connection != null))) {
                    return this._sHIFT_SETTableAdapter.Connection;
                }
                if (((this._sHUTTLE_ABNORMALTableAdapter != null) 
                            && (this._sHUTTLE_ABNORMALTableAdapter.Connection != null))) {
                    return this._sHUTTLE_ABNORMALTableAdapter.Connection;
                }
                if (((this._sHUTTLE_WRKTableAdapter != null) 
                            && (this._sHUTTLE_WRKTableAdapter.Connection != null))) {
                    return this._sHUTTLE_WRKTableAdapter.Connection;
                }
                if (((this._sHUTTLE_WRK_HISTTableAdapter != null) 
                            && (this._sHUTTLE_WRK_HISTTableAdapter.Connection != null))) {
                    return this._sHUTTLE_WRK_HISTTableAdapter.Connection;
                }
                if (((this._sLBDOFTableAdapter != null) 
                            && (this._sLBDOFTableAdapter.Connection != null))) {
                    return this._sLBDOFTableAdapter.Connection;
                }
                if (((this._sLBDOF_LOCKTableAdapter != null) 
                            && (this._sLBDOF_LOCKTableAdapter.Connection != null))) {
                    return this._sLBDOF_LOCKTableAdapter.Connection;
                }
                if (((this._sMP_SETTableAdapter != null) 
                            && (this._sMP_SETTableAdapter.Connection != null))) {
                    return this._sMP_SETTableAdapter.Connection;
                }
                if (((this._sP_STO_O_TYPETableAdapter != null) 
                            && (this._sP_STO_O_TYPETableAdapter.Connection != null))) {
                    return this._sP_STO_O_TYPETableAdapter.Connection;
                }
                if (((this._sP_TEMP_TABLETableAdapter != null) 
                            && (this._sP_TEMP_TABLETableAdapter.Connection != null))) {
                    return this._sP_TEMP_TABLETableAdapter.Connection;
                }
                if (((this._sPINNING_PRODUCTION_DATATableAdapter != null) 
                            && (this._sPINNING_PRODUCTION_DATATableAdapter.Connection != null))) {
                    return this._sPINNING_PRODUCTION_DATATableAdapter.Connection;
                }
                if (((this._sPINNING_PRODUCTION_STOP_TIMETableAdapter != null) 
                            && (this._sPINNING_PRODUCTION_STOP_TIMETableAdapter.Connection != null))) {
                    return this._sPINNING_PRODUCTION_STOP_TIMETableAdapter.Connection;
                }
                if (((this._sPINNING_PRODUCTION_TIMETableAdapter != null) 
                            && (this._sPINNING_PRODUCTION_TIMETableAdapter.Connection != null))) {
                    return this._sPINNING_PRODUCTION_TIMETableAdapter.Connection;
                }
                if (((this._sTOREIN_WRKTableAdapter != null) 
                            && (this._sTOREIN_WRKTableAdapter.Connection != null))) {
                    return this._sTOREIN_WRKTableAdapter.Connection;
                }
                if (((this._sTOREIN_WRK_HISTTableAdapter != null) 
                            && (this._sTOREIN_WRK_HISTTableAdapter.Connection != null))) {
                    return this._sTOREIN_WRK_HISTTableAdapter.Connection;
                }
                if (((this._sTP_REASON_DEFTableAdapter != null) 
                            && (this._sTP_REASON_DEFTableAdapter.Connection != null))) {
                    return this._sTP_REASON_DEFTableAdapter.Connection;
                }
                // Candidate 71 of 84. The test is the same as for every other adapter: assigned,
                // with a non-null connection.
                if (((this._strateTableAdapter != null) 
                            && (this._strateTableAdapter.Connection != null))) {
                    return this._strateTableAdapter.Connection;
                }
                if (((this._tOTAL_COUNT_DEFTableAdapter != null) 
                            && (this._tOTAL_COUNT_DEFTableAdapter.Connection != null))) {
                    return this._tOTAL_COUNT_DEFTableAdapter.Connection;
                }
                if (((this._tUBE_COLOUR_DEFTableAdapter != null) 
                            && (this._tUBE_COLOUR_DEFTableAdapter.Connection != null))) {
                    return this._tUBE_COLOUR_DEFTableAdapter.Connection;
                }
                if (((this._u_CV_DATATableAdapter != null) 
                            && (this._u_CV_DATATableAdapter.Connection != null))) {
                    return this._u_CV_DATATableAdapter.Connection;
                }
                // From here the chain reaches the adapters exposed by the properties above, in the
                // order U_CV_SETTING_DATA, USE_SET, USE_SET_HIST, USE_SET_NO_SEQ, USER_OPR_LOG,
                // WH_TRK_BOX_SEQ, WINDER_STATUS, WINDER_STATUS_DEF, WORKSTATION_DATA and IP_Try.
                if (((this._u_CV_SETTING_DATATableAdapter != null) 
                            && (this._u_CV_SETTING_DATATableAdapter.Connection != null))) {
                    return this._u_CV_SETTING_DATATableAdapter.Connection;
                }
                if (((this._uSE_SETTableAdapter != null) 
                            && (this._uSE_SETTableAdapter.Connection != null))) {
                    return this._uSE_SETTableAdapter.Connection;
                }
                if (((this._uSE_SET_HISTTableAdapter != null) 
                            && (this._uSE_SET_HISTTableAdapter.Connection != null))) {
                    return this._uSE_SET_HISTTableAdapter.Connection;
                }
                if (((this._uSE_SET_NO_SEQTableAdapter != null) 
                            && (this._uSE_SET_NO_SEQTableAdapter.Connection != null))) {
                    return this._uSE_SET_NO_SEQTableAdapter.Connection;
                }
                if (((this._uSER_OPR_LOGTableAdapter != null) 
                            && (this._uSER_OPR_LOGTableAdapter.Connection != null))) {
                    return this._uSER_OPR_LOGTableAdapter.Connection;
                }
                if (((this._wH_TRK_BOX_SEQTableAdapter != null) 
                            && (this._wH_TRK_BOX_SEQTableAdapter.Connection != null))) {
                    return this._wH_TRK_BOX_SEQTableAdapter.Connection;
                }
                if (((this._wINDER_STATUSTableAdapter != null) 
                            && (this._wINDER_STATUSTableAdapter.Connection != null))) {
                    return this._wINDER_STATUSTableAdapter.Connection;
                }
                if (((this._wINDER_STATUS_DEFTableAdapter != null) 
                            && (this._wINDER_STATUS_DEFTableAdapter.Connection != null))) {
                    return this._wINDER_STATUS_DEFTableAdapter.Connection;
                }
                if (((this._wORKSTATION_DATATableAdapter != null) 
                            && (this._wORKSTATION_DATATableAdapter.Connection != null))) {
                    return this._wORKSTATION_DATATableAdapter.Connection;
                }
                // Last candidate. Its connection is returned only when the explicit connection is
                // null and none of the other 83 adapters supplies one.
                if (((this._iP_TryTableAdapter != null) 
                            && (this._iP_TryTableAdapter.Connection != null))) {
                    return this._iP_TryTableAdapter.Connection;
                }
                // Reached when no explicit connection is set and every adapter is either
                // unassigned or has no connection, including a manager with no adapters at all.
                // Callers must handle a null result.
                return null;
            }
            set {
                // Stores the shared connection only; it is not copied into any adapter. A non-null
                // value makes the getter return it from then on, and assigning null brings back
                // the adapter fallback chain on the next read.
                this._connection = value;
            }
        }
        
        /// <summary>
        /// Reports how many adapter fields are currently assigned. Browsable(false) hides it from
        /// the designer's property grid, and the property has no setter because the value is always
        /// derived from the fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        public int TableAdapterInstanceCount {
            get {
                // Starts at zero and adds one for each of the 84 adapter fields that is non-null,
                // so the result lies between 0 and 84. A manager with no adapters reports 0, and
                // one with only USE_SET and IP_Try assigned reports 2.
                int count = 0;
                // Only the field reference is tested. An adapter without a connection still
                // counts, so a non-zero count does not mean Connection will return a value.
                if ((this._a_ACCOUNTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_EMAILTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_HELPTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_LOCKTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_NEW_PROGRAMTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_PRIVTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_PRIV_ROLETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_PROGTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_UI_CMD_RESULT_LOGTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._a_UI_COMMAND_ONLINETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._cS_SWITCH_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._cUSTMER_ORDTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dEGRAD_RECTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dEGRAD_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dEGRAD_SET_LOGTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dENNY_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dEVICE_TABLETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dOFFER_CALL_TYPESTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dOFFER_CALLS_TABLETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dOFFING_ID_SEQTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dOFFING_RECTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._dUMMY_POSTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._fIV_RECTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._lABLE_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._lB_STS_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._lINE_TYPE_TABLETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._lOT_DATATableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._lOT_DATA_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._oFF_GRADE_DATA_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._oIL_RECTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pACKING_LINE_MSG_LOGTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pACKING_LINE_STSTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_DATA_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_MAT_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_MAT_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_SET_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_SET_NO_SEQTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_WRKTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_WRK_DETAILTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_WRK_DETAIL_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_WRK_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_WRK_RESULT_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pAK_WRK_STS_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pHI_RECTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pOS_DATATableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pOS_DATA_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pOS_DOFFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pOYB_DOFFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pOYB_SYSXTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pROD_ID_SEQTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._pRODATTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._qC_CHK_RECTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._qCPOY_DATATableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._rECHECK_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sHIFT_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sHUTTLE_ABNORMALTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sHUTTLE_WRKTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sHUTTLE_WRK_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sLBDOFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sLBDOF_LOCKTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sMP_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sP_STO_O_TYPETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sP_TEMP_TABLETableAdapter != null)) {
                    count = (count + 1);
                }
                // The walk follows the same field order as the Connection getter. The order has no
                // effect on the total, but keeping the two lists matching makes it easy to check
                // that a new adapter was added to both.
                if ((this._sPINNING_PRODUCTION_DATATableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sPINNING_PRODUCTION_STOP_TIMETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sPINNING_PRODUCTION_TIMETableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sTOREIN_WRKTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sTOREIN_WRK_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._sTP_REASON_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._strateTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._tOTAL_COUNT_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._tUBE_COLOUR_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._u_CV_DATATableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._u_CV_SETTING_DATATableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._uSE_SETTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._uSE_SET_HISTTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._uSE_SET_NO_SEQTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._uSER_OPR_LOGTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._wH_TRK_BOX_SEQTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._wINDER_STATUSTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._wINDER_STATUS_DEFTableAdapter != null)) {
                    count = (count + 1);
                }
                if ((this._wORKSTATION_DATATableAdapter != null)) {
                    count = (count + 1);
                }
                // Final field in the walk. When every adapter is assigned, this increment brings
                // the count to its maximum of 84.
                if ((this._iP_TryTableAdapter != null)) {
                    count = (count + 1);
                }
                // The value is computed again on every read and never stored, so it always
                // reflects the current assignments.
                return count;
            }
        }
    }
}
#pragma warning restore 1591
