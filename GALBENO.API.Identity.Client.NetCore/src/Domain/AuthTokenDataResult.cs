/*
 * A data object describing one token setup: its scheme, type, scope pair and expiry; the shared
 * and claims encryption keys, each with a Decrypted counterpart; the claims cipher; and the JWT
 * audience, issuer, expiry seconds and algorithm.
 */
using System;

namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	public class AuthTokenDataResult
	{
		public string Id { get; set; }

		public int ServerId { get; set; }

		/// <summary>
		/// AuthorizationSchemeTypes is a flags enum, so one value can combine schemes; for example,
		/// Basic | Bearer gives 0x06.
		/// </summary>
		public AuthorizationSchemeTypes TokenScheme { get; set; }

		public AuthTokenType TokenType { get; set; }

		public string Value { get; set; }

		public string Scope { get; set; }
		
		public string SubScope { get; set; }

		public DateTime ExpiresOn { get; set; }

		public string SharedKey { get; set; }
		public string SharedKeyDecrypted { get; set; }

		public bool EncryptClaims { get; set; }

		public string ClaimsEncryptionKey { get; set; }
		public string ClaimsEncryptionKeyDecrypted { get; set; }
		public CryptoType ClaimsEncryptionType { get; set; }

		public string JwtAudience { get; set; }
		public string JwtIssuer { get; set; }
		public int JwtExpiresSeconds { get; set; }
		public JwtAlgorithmType JwtAlgType { get; set; }

		public int EncryptionTypeID { get; set; }
	}
}
