/*
 * Holds one MRVDTLM row in two properties, the string MR_NO and the int MR_LINE_NO, each tied by
 * its AttributeMapping to the same-named MRVDTLM column.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// Entity for one MRVDTLM row.
	/// </summary>
	public class MRVDTLMEntity : EntityObject
	{
		private string _MR_NO = "";
		private int _MR_LINE_NO = 0;

		[AttributeMapping(TableName = "MRVDTLM", ColumnName = "MR_NO")]
		public string MR_NO
		{
			get { return _MR_NO; }
			set { _MR_NO = value; }
		}

		[AttributeMapping(TableName = "MRVDTLM", ColumnName = "MR_LINE_NO")]
		public int MR_LINE_NO
		{
			get { return _MR_LINE_NO; }
			set { _MR_LINE_NO = value; }
		}
	}
}
