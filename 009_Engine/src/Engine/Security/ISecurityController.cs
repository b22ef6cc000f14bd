using System;

namespace Engine.Security
{
    /// <summary>
    /// OK is 0. The other members follow implicitly as 1 and 2, so keep their order.
    /// </summary>
    public enum MISecurityResult
    {
        /// <summary>
        /// The specified authentication passed.
        /// </summary>
        OK = 0,
        /// <summary>
        /// Authentication unlock is required to proceed the specified operation.
        /// </summary>
        AuthenticationRequired,
        /// <summary>
        /// Provided password is wrong.
        /// </summary>
        WrongPassword,
    }

    /// <summary>
    /// Receives the sender and the operation whose definition changed.
    /// </summary>
    public delegate void MI2SecureOperationChangedHandler(object sender, MI2SecureOperation op);

    /// <summary>
    /// Defines the security services.
    /// </summary>
    public interface ISecurityController
    {
        /// <summary>
        /// Occurs when operation definition changed.
        /// </summary>
        event MI2SecureOperationChangedHandler OperationChanged;
        /// <summary>
        /// Occurs when settings changed.
        /// </summary>
        event EventHandler SettingsChanged;
        /// <summary>
        /// Occurs when the IsActive property changed.
        /// </summary>
        event EventHandler IsActiveChanged;
        /// <summary>
        /// Gets the security settings.
        /// </summary>
        MISecuritySettings Settings { get; }
        /// <summary>
        /// Get settings information in XML.
        /// </summary>
        /// <returns>XML-formed string security settings.</returns>
        string GetSettings();
        /// <summary>
        /// Check security authentication of the specified operation.
        /// </summary>
        /// <param name="opName">Operation name.</param>
        MISecurityResult CheckOperation(string opName);
        /// <summary>
        /// Check security authentication of the specified operation with password input.
        /// </summary>
        /// <param name="opName">Operation name.</param>
        /// <param name="pass">Password.</param>
        MISecurityResult CheckOperation(string opName, string pass);
        /// <summary>
        /// Check security authentication of the specified operation with password input.
        /// </summary>
        /// <param name="caller">The object instance requesting this authentication check.</param>
        /// <param name="opName">Operation name.</param>
        /// <param name="pass">Password.</param>
        /// <param name="prompt">If false, the login UI will not be prompted if authentication is failed.</param>
        MISecurityResult CheckOperation(object caller, string opName, string pass, bool prompt);
        /// <summary>
        /// Check security authentication of the specified operation with password input.
        /// </summary>
        /// <param name="caller">The object instance requesting this authentication check.</param>
        /// <param name="opName">Operation name.</param>
        /// <param name="pass">Password.</param>
        /// <param name="unlockSession">If true, the login UI will not be prompted while being each operation had specified with password check .</param>
        MISecurityResult CheckOperationWithSessionUnlock(object caller, string opName, string pass, bool unlockSession);
        /// <summary>
        /// Lock the specified operation that had been unlocked previously.
        /// </summary>
        /// <param name="opName">Operation name to be locked.</param>
        void LockOperation(string opName);
        /// <summary>
        /// Unlock with password for specified operation.
        /// </summary>
        /// <param name="opName">Operation name to be unlocked.</param>
        /// <param name="pass">The password will be validated with the one specified in settings.</param>
        /// <param name="prompt">Prompt the passwrod input window or not.</param>
        void UnlockOperation(string opName, string pass, bool prompt);
    }
}
