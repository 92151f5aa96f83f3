/*
 * Holds one record of plain values (three strings, three decimals and a Cliente_TO) behind get/set
 * properties that read and write private fields with no checks or conversions.
 */
using System.Diagnostics;

namespace Cliente_Saldo
{
	public class SaldoAberto_TO
	{
		/// <summary>
		/// Each backing field is marked Never, so the debugger's variable windows show only the
		/// public properties and not each value twice.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string codigo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nome;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string situacaoCredito;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal limiteCredito;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal limiteNotaPrazoCliente;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal totalNotaPrazoAberto;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Cliente_TO clienteTO;

		public string Codigo
		{
			get
			{
				return codigo;
			}
			set
			{
				codigo = value;
			}
		}

		public string Nome
		{
			get
			{
				return nome;
			}
			set
			{
				nome = value;
			}
		}

		public string Situacao_Credito
		{
			get
			{
				return situacaoCredito;
			}
			set
			{
				situacaoCredito = value;
			}
		}

		public decimal Limite_Credito
		{
			get
			{
				return limiteCredito;
			}
			set
			{
				limiteCredito = value;
			}
		}

		public decimal Limite_Nota_Prazo_Cliente
		{
			get
			{
				return limiteNotaPrazoCliente;
			}
			set
			{
				limiteNotaPrazoCliente = value;
			}
		}

		public decimal Total_Nota_Prazo_Aberto
		{
			get
			{
				return totalNotaPrazoAberto;
			}
			set
			{
				totalNotaPrazoAberto = value;
			}
		}

		/// <summary>
		/// Callers reach this one as cliente, in lower case, unlike the other properties.
		/// </summary>
		public Cliente_TO cliente
		{
			get
			{
				return clienteTO;
			}
			set
			{
				clienteTO = value;
			}
		}

		/// <summary>
		/// Gives cliente a new Cliente_TO, so a freshly built record starts with it non-null; the
		/// decimals start at zero and the strings at null.
		/// </summary>
		public SaldoAberto_TO()
		{
			cliente = new Cliente_TO();
		}
	}
}
