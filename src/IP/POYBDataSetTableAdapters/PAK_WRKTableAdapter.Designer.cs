namespace IP.POYBDataSetTableAdapters {
    public partial class PAK_WRKTableAdapter : global::System.ComponentModel.Component {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int TRK_NO, string P_TYPE, global::System.Nullable<int> STS, string LOOP_NO, string LOT_NO, string WM, string SM, string GRADE, string MIXNO, global::System.Nullable<decimal> PAK_QTY, global::System.Nullable<decimal> BAK_QTY, global::System.Nullable<decimal> UND_QTY, global::System.Nullable<global::System.DateTime> RECV_TIME, global::System.Nullable<global::System.DateTime> START_TIME, global::System.Nullable<global::System.DateTime> END_TIME, string PADER, string CARTON_NO1, string CARTON_NO2, global::System.Nullable<decimal> CARTON_WEIGHT1, global::System.Nullable<decimal> CARTON_WEIGHT2, global::System.Nullable<decimal> TOTAL, global::System.Nullable<decimal> SCAL, global::System.Nullable<decimal> READY, string FBR_NO, global::System.Nullable<decimal> NET_WT1, global::System.Nullable<decimal> GRS_WT1, global::System.Nullable<decimal> NET_WT2, global::System.Nullable<decimal> GRS_WT2, global::System.Nullable<decimal> WEIGHT, string DENNY, string MACHINE_NO, global::System.Nullable<int> MACHINE_NO_SEQ, global::System.Nullable<int> PAD_CODE, string REF_NO, global::System.Nullable<int> PRIORITY, global::System.Nullable<int> RESULT_CODE, global::System.Nullable<int> BAK_RESULT_CODE, global::System.Nullable<decimal> ABORT_QTY, global::System.Nullable<global::System.DateTime> CREATE_DATE, string CREATE_BY, global::System.Nullable<global::System.DateTime> UPDATE_DATE, string UPDATE_BY, global::System.Nullable<global::System.DateTime> PAK_UTC_TIME, global::System.Nullable<int> UD_CMP, global::System.Nullable<global::System.DateTime> UD_END_TIME, global::System.Nullable<int> OPTION) {
            this.Adapter.InsertCommand.Parameters[0].Value = ((int)(TRK_NO));
            if ((P_TYPE == null)) {
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = ((string)(P_TYPE));
            }
            if ((STS.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[2].Value = ((int)(STS.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            if ((LOOP_NO == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(LOOP_NO));
            }
            if ((LOT_NO == null)) {
                throw new global::System.ArgumentNullException("LOT_NO");
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((string)(LOT_NO));
            }
            if ((WM == null)) {
                throw new global::System.ArgumentNullException("WM");
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((string)(WM));
            }
            if ((SM == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(SM));
            }
            if ((GRADE == null)) {
                throw new global::System.ArgumentNullException("GRADE");
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(GRADE));
            }
            if ((MIXNO == null)) {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((string)(MIXNO));
            }
            if ((PAK_QTY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[9].Value = ((decimal)(PAK_QTY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            if ((BAK_QTY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[10].Value = ((decimal)(BAK_QTY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            if ((UND_QTY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[11].Value = ((decimal)(UND_QTY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            if ((RECV_TIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[12].Value = ((System.DateTime)(RECV_TIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            if ((START_TIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[13].Value = ((System.DateTime)(START_TIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((END_TIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[14].Value = ((System.DateTime)(END_TIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((PADER == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((string)(PADER));
            }
            if ((CARTON_NO1 == null)) {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((string)(CARTON_NO1));
            }
            if ((CARTON_NO2 == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(CARTON_NO2));
            }
            if ((CARTON_WEIGHT1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[18].Value = ((decimal)(CARTON_WEIGHT1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((CARTON_WEIGHT2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[19].Value = ((decimal)(CARTON_WEIGHT2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((TOTAL.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[20].Value = ((decimal)(TOTAL.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((SCAL.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[21].Value = ((decimal)(SCAL.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((READY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((decimal)(READY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((FBR_NO == null)) {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((string)(FBR_NO));
            }
            if ((NET_WT1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[24].Value = ((decimal)(NET_WT1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            if ((GRS_WT1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((decimal)(GRS_WT1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((NET_WT2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[26].Value = ((decimal)(NET_WT2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((GRS_WT2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[27].Value = ((decimal)(GRS_WT2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((WEIGHT.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((decimal)(WEIGHT.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((DENNY == null)) {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = ((string)(DENNY));
            }
            if ((MACHINE_NO == null)) {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = ((string)(MACHINE_NO));
            }
            if ((MACHINE_NO_SEQ.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[31].Value = ((int)(MACHINE_NO_SEQ.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            if ((PAD_CODE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[32].Value = ((int)(PAD_CODE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            if ((REF_NO == null)) {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = ((string)(REF_NO));
            }
            if ((PRIORITY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[34].Value = ((int)(PRIORITY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            if ((RESULT_CODE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[35].Value = ((int)(RESULT_CODE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = global::System.DBNull.Value;
            }
            if ((BAK_RESULT_CODE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[36].Value = ((int)(BAK_RESULT_CODE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            if ((ABORT_QTY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[37].Value = ((decimal)(ABORT_QTY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            if ((CREATE_DATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[38].Value = ((System.DateTime)(CREATE_DATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            if ((CREATE_BY == null)) {
                this.Adapter.InsertCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((string)(CREATE_BY));
            }
            if ((UPDATE_DATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[40].Value = ((System.DateTime)(UPDATE_DATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            if ((UPDATE_BY == null)) {
                this.Adapter.InsertCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = ((string)(UPDATE_BY));
            }
            if ((PAK_UTC_TIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[42].Value = ((System.DateTime)(PAK_UTC_TIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            if ((UD_CMP.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[43].Value = ((int)(UD_CMP.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            if ((UD_END_TIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[44].Value = ((System.DateTime)(UD_END_TIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            if ((OPTION.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[45].Value = ((int)(OPTION.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}

#pragma warning restore 1591
