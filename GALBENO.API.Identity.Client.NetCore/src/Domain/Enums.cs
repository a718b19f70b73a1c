using System;

namespace GALBENO.API.Identity.Client.NetCore.Domain
{
	/// <summary>
	/// The type of error to invoke.
	/// </summary>
	public enum ApiInvocationType
	{
		None = 0,
		NotImplemented,
		InternalServerError,
		BadRequest,
		Unauthorized,
		Forbidden
	}

	/// <summary>
	/// The area in the API to throw the error, in sequence of processing
	/// </summary>
	public enum ApiInvocationArea
	{
		/// <summary>
		/// Listed in processing order: the validation filter runs before the endpoint, and the
		/// endpoint before the repository.
		/// </summary>
		None = 0,
		ValidationFilter,
		Endpoint,
		Repository,
	}

	/// <summary>
	/// The supported auth token types.
	/// </summary>
	public enum AuthTokenType
	{
		None = 0,
		Jwt,
	}

	/// <summary>
	/// The supported auth token schemes that can be used for authorization.
	/// </summary>
	[Flags]
	public enum AuthorizationSchemeTypes
	{
		/// <summary>
		/// Flags, so schemes combine with bitwise OR. There is no zero value, and All leaves out
		/// Anonymous: All is 0x0E, while All with Anonymous is 0x0F.
		/// </summary>
		Anonymous = 0x01,
		Basic     = 0x02,
		Bearer    = 0x04,
		BHSigned  = 0x08,
		All       = Basic | Bearer | BHSigned
	}

	/// <summary>
	/// The supported crypto types.
	/// </summary>
	public enum CryptoType
	{
		/// <summary>
		/// Values are stored by number, so add new members at the end.
		/// </summary>
		None = 0,
		Rijndael, // aka Advanced Encryption Standard
		TripleDes,
	}

	public enum JwtAlgorithmType
	{
		None = 0,
		/// <summary>
		/// Digest sizes in bits; HMAC_256 is HMAC with SHA-256.
		/// </summary>
		HMAC_256,
		HMAC_384,
		HMAC_512,
	}
}
