using Evmeria.Core.Api;
using System.Threading.Tasks;

namespace Evmeria.Core.Proxy.Interfaces
{
    /// <summary>
    /// Security related operations.
    /// </summary>
    public interface ISecurityProxy
    {
        /// <summary>
        /// Authenticates the user, using the provided credentials, in the system.
        /// </summary>
        /// <param name="request">Instance of <see cref="LoginRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the authentication.
        /// If the user is successfully authenticated, the field <see cref="LoginResponse.Token"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </returns>
        Response<LoginResponse> Authenticate(LoginRequest request);

        /// <summary>
        /// Authenticates the user, using the provided credentials, in the system asynchronously.
        /// </summary>
        /// <param name="request">Instance of <see cref="LoginRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the authentication.
        /// If the user is successfully authenticated, the field <see cref="LoginResponse.Token"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </returns>
        Task<Response<LoginResponse>> AuthenticateAsync(LoginRequest request);

        /// <summary>
        /// Logs off the current user.
        /// </summary>
        /// <param name="request">Instance of <see cref="LogOffRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the log off.
        /// </returns>
        Response<LogOffResponse> LogOff(LogOffRequest request);

        /// <summary>
        /// Logs off the current user asynchronously.
        /// </summary>
        /// <param name="request">Instance of <see cref="LogOffRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the log off.
        /// </returns>
        Task<Response<LogOffResponse>> LogOffAsync(LogOffRequest request);

        /// <summary>
        /// Tries to recover the password of the user using the provided email address.
        /// </summary>
        /// <param name="request">Instance of <see cref="RecoverPasswordRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the password recover.
        /// </returns>
        Response<RecoverPasswordResponse> TryRecoverPassword(RecoverPasswordRequest request);

        /// <summary>
        /// Tries to recover the password of the user using the provided email address asynchronously.
        /// </summary>
        /// <param name="request">Instance of <see cref="RecoverPasswordRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the password recover.
        /// </returns>
        Task<Response<RecoverPasswordResponse>> TryRecoverPasswordAsync(RecoverPasswordRequest request);

        /// <summary>
        /// Updates the password of the user.
        /// </summary>
        /// <param name="request">Instance of <see cref="UpdatePasswordRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the password update.
        /// </returns>
        Response<UpdatePasswordResponse> UpdatePassword(UpdatePasswordRequest request);

        /// <summary>
        /// Updates the password of the user.
        /// </summary>
        /// <param name="request">Instance of <see cref="UpdatePasswordRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the password update.
        /// </returns>
        Task<Response<UpdatePasswordResponse>> UpdatePasswordAsync(UpdatePasswordRequest request);


        /// <summary>
        /// Refreshes the access of the already logged user.
        /// </summary>
        /// <param name="request">Instance of <see cref="RefreshAccountRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the user is successfully refreshed again, the field <see cref="RefreshAccountResponse.Token"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </remarks>
        Task<Response<RefreshAccountResponse>> RefreshAccountAsync(RefreshAccountRequest request);

        /// <summary>
        /// Refreshes the access of the already logged user.
        /// </summary>
        /// <param name="request">Instance of <see cref="RefreshAccountRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the user is successfully refreshed again, the field <see cref="RefreshAccountResponse.Token"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </remarks>
        Response<RefreshAccountResponse> RefreshAccount(RefreshAccountRequest request);

        /// <summary>
        /// Generates an access link for the specified email on the request.
        /// </summary>
        /// <param name="request">Instance of <see cref="AccessLinkRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="AccessLinkResponse.AccessLink"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled with the generated access link.
        /// </remarks>
        Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(AccessLinkRequest request);

        /// <summary>
        /// Generates an access link for the specified email on the request.
        /// </summary>
        /// <param name="request">Instance of <see cref="AccessLinkRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="AccessLinkResponse.AccessLink"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled with the generated access link.
        /// </remarks>
        Response<AccessLinkResponse> GenerateAccessLink(AccessLinkRequest request);

        /// <summary>
        /// Generates an access link for the specified email on the request.
        /// </summary>
        /// <param name="request">Instance of <see cref="OneTimeAccessLinkRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="AccessLinkResponse.AccessLink"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled with the generated access link.
        /// </remarks>
        Task<Response<AccessLinkResponse>> GenerateAccessLinkAsync(OneTimeAccessLinkRequest request);

        /// <summary>
        /// Generates an access link for the specified email on the request.
        /// </summary>
        /// <param name="request">Instance of <see cref="OneTimeAccessLinkRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="AccessLinkResponse.AccessLink"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled with the generated access link.
        /// </remarks>
        Response<AccessLinkResponse> GenerateAccessLink(OneTimeAccessLinkRequest request);

        /// <summary>
        /// Generates an one time password for the corresponding account.
        /// </summary>
        /// <param name="request">Instance of <see cref="OTPRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="OTPResponse.OTP"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </remarks>
        Task<Response<OTPResponse>> GenerateOTPAsync(OTPRequest request);

        /// <summary>
        /// Generates an one time password for the corresponding account.
        /// </summary>
        /// <param name="request">Instance of <see cref="OTPRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="OTPResponse.OTP"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </remarks>
        Response<OTPResponse> GenerateOTP(OTPRequest request);

        /// <summary>
        /// Generates an activation one time password for the corresponding account.
        /// </summary>
        /// <param name="request">Instance of <see cref="ActivateAccountOTPRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="ActivateAccountOTPResponse.OTP"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </remarks>
        Task<Response<ActivateAccountOTPResponse>> GenerateActivateAccountOTPAsync(ActivateAccountOTPRequest request);

        /// <summary>
        /// Generates an activation one time password for the corresponding account.
        /// </summary>
        /// <param name="request">Instance of <see cref="ActivateAccountOTPRequest"/> containing the necessary information to perform the operation.</param>
        /// <returns>
        /// <see cref="Response"/> object containing the result of the operation.
        /// </returns>
        /// <remarks>
        /// If the operation is successfully completed, the field <see cref="ActivateAccountOTPResponse.OTP"/>
        /// of the <see cref="Response{TPayload}.Payload"/> will be filled.
        /// </remarks>
        Response<ActivateAccountOTPResponse> GenerateActivateAccountOTP(ActivateAccountOTPRequest request);


        /// <summary>
        /// Unsubscribes an account.
        /// </summary>
        /// <param name="request">Instance of <see cref="UnsubscribeAccountRequest"/>
        /// containing the necessary information to perform the operation.</param>
        /// <returns><see cref="Response"/> object filled with results.</returns>
        /// <remarks>
        /// This operation will deactivate the authentication capabilities of the provided account.
        /// If the operation is successfully executed, the field <see cref="UnsubscribeAccountResponse.Successful"/>
        /// will contain a value indicating the status of the operation.
        /// </remarks>
        Task<Response<UnsubscribeAccountResponse>> UnsubscribeAccountAsync(UnsubscribeAccountRequest request);

        /// <summary>
        /// Unsubscribes an account.
        /// </summary>
        /// <param name="request">Instance of <see cref="UnsubscribeAccountRequest"/>
        /// containing the necessary information to perform the operation.</param>
        /// <returns><see cref="Response"/> object filled with results.</returns>
        /// <remarks>
        /// This operation will deactivate the authentication capabilities of the provided account.
        /// If the operation is successfully executed, the field <see cref="UnsubscribeAccountResponse.Successful"/>
        /// will contain a value indicating the status of the operation.
        /// </remarks>
        Response<UnsubscribeAccountResponse> UnsubscribeAccount(UnsubscribeAccountRequest request);

        /// <summary>
        /// Activates an account.
        /// </summary>
        /// <param name="request">Instance of <see cref="ActivateAccountRequest"/>
        /// containing the necessary information to perform the operation.</param>
        /// <returns><see cref="Response"/> object filled with results.</returns>
        /// <remarks>
        /// This operation will activate the authentication capabilities of the provided account.
        /// If the operation is successfully executed, the field <see cref="ActivateAccountResponse.Successful"/>
        /// will contain a value indicating the status of the operation.
        /// </remarks>
        Task<Response<ActivateAccountResponse>> ActivateAccountAsync(ActivateAccountRequest request);

        /// <summary>
        /// Activates an account.
        /// </summary>
        /// <param name="request">Instance of <see cref="ActivateAccountRequest"/>
        /// containing the necessary information to perform the operation.</param>
        /// <returns><see cref="Response"/> object filled with results.</returns>
        /// <remarks>
        /// This operation will activate the authentication capabilities of the provided account.
        /// If the operation is successfully executed, the field <see cref="ActivateAccountResponse.Successful"/>
        /// will contain a value indicating the status of the operation.
        /// </remarks>
        Response<ActivateAccountResponse> ActivateAccount(ActivateAccountRequest request);
    }
}
