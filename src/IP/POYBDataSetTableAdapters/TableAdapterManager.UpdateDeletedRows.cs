namespace IP.POYBDataSetTableAdapters {
    
    
    /// <summary>
    ///TableAdapterManager is used to coordinate TableAdapters in the dataset to enable Hierarchical Update scenarios
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerDesigner, Microsoft.VSDes" +
        "igner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapterManager")]
    public partial class TableAdapterManager : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        private int UpdateDeletedRows(global::IP.POYBDataSet dataSet, global::System.Collections.Generic.List<global::System.Data.DataRow> allChangedRows) {
            int result = 0;
            if ((this._iP_TryTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.IP_Try.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._iP_TryTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pACKING_LINE_MSG_LOGTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PACKING_LINE_MSG_LOG.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pACKING_LINE_MSG_LOGTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._fIV_RECTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.FIV_REC.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._fIV_RECTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._lABLE_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.LABLE_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._lABLE_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._lB_STS_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.LB_STS_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._lB_STS_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._lINE_TYPE_TABLETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.LINE_TYPE_TABLE.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._lINE_TYPE_TABLETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._lOT_DATATableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.LOT_DATA.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._lOT_DATATableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._lOT_DATA_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.LOT_DATA_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._lOT_DATA_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._oFF_GRADE_DATA_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.OFF_GRADE_DATA_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._oFF_GRADE_DATA_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._oIL_RECTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.OIL_REC.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._oIL_RECTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pACKING_LINE_STSTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PACKING_LINE_STS.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pACKING_LINE_STSTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._wORKSTATION_DATATableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.WORKSTATION_DATA.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._wORKSTATION_DATATableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_DATA_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_DATA_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_DATA_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_MAT_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_MAT_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_MAT_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_MAT_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_MAT_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_MAT_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_SET_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_SET_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_SET_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_SET_NO_SEQTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_SET_NO_SEQ.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_SET_NO_SEQTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_WRKTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_WRK.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_WRKTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_WRK_DETAILTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_WRK_DETAIL.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_WRK_DETAILTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dUMMY_POSTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DUMMY_POS.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dUMMY_POSTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dOFFING_RECTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DOFFING_REC.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dOFFING_RECTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dOFFING_ID_SEQTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DOFFING_ID_SEQ.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dOFFING_ID_SEQTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dOFFER_CALLS_TABLETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DOFFER_CALLS_TABLE.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dOFFER_CALLS_TABLETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_EMAILTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_EMAIL.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_EMAILTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_HELPTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_HELP.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_HELPTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_LOCKTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_LOCK.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_LOCKTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_NEW_PROGRAMTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_NEW_PROGRAM.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_NEW_PROGRAMTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_PRIVTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_PRIV.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_PRIVTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_PRIV_ROLETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_PRIV_ROLE.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_PRIV_ROLETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_PROGTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_PROG.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_PROGTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_UI_CMD_RESULT_LOGTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_UI_CMD_RESULT_LOG.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_UI_CMD_RESULT_LOGTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_UI_COMMAND_ONLINETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_UI_COMMAND_ONLINE.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_UI_COMMAND_ONLINETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._cS_SWITCH_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.CS_SWITCH_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._cS_SWITCH_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._cUSTMER_ORDTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.CUSTMER_ORD.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._cUSTMER_ORDTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dEGRAD_RECTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DEGRAD_REC.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dEGRAD_RECTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dEGRAD_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DEGRAD_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dEGRAD_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dEGRAD_SET_LOGTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DEGRAD_SET_LOG.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dEGRAD_SET_LOGTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dENNY_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DENNY_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dENNY_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dEVICE_TABLETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DEVICE_TABLE.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dEVICE_TABLETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._dOFFER_CALL_TYPESTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.DOFFER_CALL_TYPES.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._dOFFER_CALL_TYPESTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_WRK_DETAIL_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_WRK_DETAIL_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_WRK_DETAIL_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_WRK_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_WRK_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_WRK_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_WRK_RESULT_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_WRK_RESULT_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_WRK_RESULT_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sP_TEMP_TABLETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SP_TEMP_TABLE.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sP_TEMP_TABLETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sPINNING_PRODUCTION_STOP_TIMETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SPINNING_PRODUCTION_STOP_TIME.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sPINNING_PRODUCTION_STOP_TIMETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sPINNING_PRODUCTION_TIMETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SPINNING_PRODUCTION_TIME.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sPINNING_PRODUCTION_TIMETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sTOREIN_WRKTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.STOREIN_WRK.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sTOREIN_WRKTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sTOREIN_WRK_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.STOREIN_WRK_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sTOREIN_WRK_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sTP_REASON_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.STP_REASON_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sTP_REASON_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._strateTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.Strate.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._strateTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._tOTAL_COUNT_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.TOTAL_COUNT_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._tOTAL_COUNT_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._tUBE_COLOUR_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.TUBE_COLOUR_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._tUBE_COLOUR_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._u_CV_DATATableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.U_CV_DATA.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._u_CV_DATATableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._u_CV_SETTING_DATATableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.U_CV_SETTING_DATA.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._u_CV_SETTING_DATATableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._uSE_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.USE_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._uSE_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._uSE_SET_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.USE_SET_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._uSE_SET_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._uSE_SET_NO_SEQTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.USE_SET_NO_SEQ.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._uSE_SET_NO_SEQTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._uSER_OPR_LOGTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.USER_OPR_LOG.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._uSER_OPR_LOGTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._wH_TRK_BOX_SEQTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.WH_TRK_BOX_SEQ.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._wH_TRK_BOX_SEQTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._wINDER_STATUSTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.WINDER_STATUS.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._wINDER_STATUSTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._wINDER_STATUS_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.WINDER_STATUS_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._wINDER_STATUS_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sPINNING_PRODUCTION_DATATableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SPINNING_PRODUCTION_DATA.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sPINNING_PRODUCTION_DATATableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sP_STO_O_TYPETableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SP_STO_O_TYPE.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sP_STO_O_TYPETableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pAK_WRK_STS_DEFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PAK_WRK_STS_DEF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pAK_WRK_STS_DEFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sMP_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SMP_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sMP_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pHI_RECTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PHI_REC.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pHI_RECTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pOS_DATATableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.POS_DATA.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pOS_DATATableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pOS_DATA_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.POS_DATA_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pOS_DATA_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pOS_DOFFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.POS_DOFF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pOS_DOFFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pOYB_DOFFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.POYB_DOFF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pOYB_DOFFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pOYB_SYSXTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.POYB_SYSX.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pOYB_SYSXTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pROD_ID_SEQTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PROD_ID_SEQ.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pROD_ID_SEQTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._pRODATTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.PRODAT.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._pRODATTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._qC_CHK_RECTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.QC_CHK_REC.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._qC_CHK_RECTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._qCPOY_DATATableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.QCPOY_DATA.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._qCPOY_DATATableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._rECHECK_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.RECHECK_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._rECHECK_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sHIFT_SETTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SHIFT_SET.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sHIFT_SETTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sHUTTLE_ABNORMALTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SHUTTLE_ABNORMAL.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sHUTTLE_ABNORMALTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sHUTTLE_WRKTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SHUTTLE_WRK.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sHUTTLE_WRKTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sHUTTLE_WRK_HISTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SHUTTLE_WRK_HIST.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sHUTTLE_WRK_HISTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sLBDOFTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SLBDOF.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sLBDOFTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._sLBDOF_LOCKTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.SLBDOF_LOCK.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._sLBDOF_LOCKTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            if ((this._a_ACCOUNTTableAdapter != null)) {
                global::System.Data.DataRow[] updatedRows = dataSet.A_ACCOUNT.Select(null, null, global::System.Data.DataViewRowState.Deleted);
                if (((updatedRows != null) 
                            && (0 < updatedRows.Length))) {
                    result = (result + this._a_ACCOUNTTableAdapter.Update(updatedRows));
                    allChangedRows.AddRange(updatedRows);
                }
            }
            return result;
        }
    }
}
