using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Cliente_Saldo
{
	/// <summary>
	/// Open-balance figures for one customer in receivables; the amounts default to 0 and the text
	/// fields to null until assigned.
	/// </summary>
	public class SaldoAberto_TO
	{
		/// <summary>
		/// Hidden from the debugger so each value shows once, through its property, instead of
		/// twice.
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return codigo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				codigo = value;
			}
		}

		public string Nome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return nome;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				nome = value;
			}
		}

		public string Situacao_Credito
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return situacaoCredito;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				situacaoCredito = value;
			}
		}

		public decimal Limite_Credito
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return limiteCredito;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				limiteCredito = value;
			}
		}

		public decimal Limite_Nota_Prazo_Cliente
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return limiteNotaPrazoCliente;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				limiteNotaPrazoCliente = value;
			}
		}

		public decimal Total_Nota_Prazo_Aberto
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return totalNotaPrazoAberto;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				totalNotaPrazoAberto = value;
			}
		}

		public Cliente_TO cliente
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return clienteTO;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				clienteTO = value;
			}
		}

		/// <summary>
		/// Never leaves cliente null, so callers can write cliente members right after
		/// construction; the setter still accepts null later.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SaldoAberto_TO()
		{
			cliente = new Cliente_TO();
		}
	}
}
