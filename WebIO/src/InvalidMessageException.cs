/*
 * Exception subclass that adds no data; each constructor passes its arguments straight to the base
 * Exception.
 */
using System;

public class InvalidMessageException : Exception {
	public InvalidMessageException() : base() {
	}
	public InvalidMessageException(string message) : base(message) {
	}
	public InvalidMessageException(string message, Exception innerException) : base(message, innerException) {
	}
}
